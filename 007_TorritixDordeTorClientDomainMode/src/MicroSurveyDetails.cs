/*
 * Carries one survey submission; every field, including rating and the UTC date, is plain text, so
 * nothing here parses or validates them.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class MicroSurveyDetails
    {
        public string Version { get; set; }
        public string SessionId { get; set; }
        public string ServiceTag { get; set; }
        public string Rating { get; set; }
        public string Feedback { get; set; }
        public string Date_UTC { get; set; }
        public string SurveyType { get; set; }
        public string SurveySource { get; set; }
    }
}
