namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Marks a class that travels as the data of a MessageResponse or ProgressResponse.
    /// </summary>
    public interface IResponseData
    {
    }
}
