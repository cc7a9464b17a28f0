namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Marks a class that travels as the arguments of a BaseCommand.
    /// </summary>
    public interface IArguments
    {
    }
}
