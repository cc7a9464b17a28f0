/*
 * Determines the project type name: a value from the registry wins, otherwise it is read from a
 * ProjectType.xml beside the executable, and Consumer is returned when that file is absent.
 */
using Torritix.DordeTor.Client.Logger;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class ProjectDetails
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ProjectDetails));
        /// <summary>
        /// FindProjectType uses only the file name part; the directory comes from the executable
        /// path.
        /// </summary>
        public static string ProjectTypeFilePath { get; set; } = Path.GetFullPath("ProjectType.xml");

        public static string FetchProjectType()
        {
            // A null, empty or whitespace registry value triggers the XML lookup.
            var projectType = RegistryUtilityExtn.GetPropertyValue("Type");
            if (string.IsNullOrWhiteSpace(projectType))
            {
                projectType = FindProjectType();
            }
            return projectType;
        }

        public static string FindProjectType()
        {
            var path = Path.GetDirectoryName(DomainModel.FolderPath.GetExecutableFilePath());
            var fileName = Path.GetFileName(ProjectTypeFilePath);
            var filePath = Path.Combine(path, fileName);
            Logger.Info("Fetching Project Type from : " + filePath);

            if (!File.Exists(filePath))
                    {
                        return DomainModel.EProjectType.Consumer.ToString();
                    }

            using (StreamReader r = new(File.OpenRead(filePath)))
            {
                XmlSerializer serializer = new(typeof(ProjectType));
                var projectType = serializer.Deserialize(r) as ProjectType;
                DomainModel.EProjectType parsedProjectType;
                // Parsing is case-sensitive; an unmatched LOB leaves the enum's zero value, whose
                // name (or "0") is returned.
                Enum.TryParse(projectType.LOB, out parsedProjectType);
                return parsedProjectType.ToString();
            }
        }
    }
}
