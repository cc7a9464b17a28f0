namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// ProjectType.xml beside the executable: &lt;ProjectType&gt;&lt;LOB&gt;Commercial&lt;/LOB&gt;&lt;/ProjectType&gt;.
    /// </summary>
    public class ProjectType
    {
        public string LOB { get; set; }
    }
}
