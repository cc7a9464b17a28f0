using System.Runtime.Serialization;
using System.Text.Json;
using Torritix.DordeTor.Client.Utilities;
using Xunit;

namespace Security.Tests.Part012
{
    public class SerializationTests
    {
        public class Settings
        {
            public string Port { get; set; }

            public bool Enabled { get; set; }
        }

        [DataContract]
        public class Contract
        {
            [DataMember(Name = "name")]
            public string Name { get; set; }
        }

        public class Echo
        {
            public string Text { get; set; }
        }

        [Fact]
        public void JsonExtensions_RoundTripAndTheDefaultOptionsTakeNumbersAndBooleanStrings()
        {
            string json = new Settings { Port = "443", Enabled = true }.ToSerializedJson();

            Assert.True(json.TryDeserializeJson(out Settings copy));
            Assert.Equal("443", copy.Port);
            Assert.True("{\"Port\":8080,\"Enabled\":\"TRUE\"}".TryDeserializeJson(out Settings loose, JsonExtensions.GetDefaultSerializerOptions()));
            Assert.Equal("8080", loose.Port);
            Assert.True(loose.Enabled);
        }

        [Theory]
        [InlineData("{\"Enabled\":\"yes\"}")]
        [InlineData("{\"Port\":3.5}")]
        [InlineData("{\"Port\":true}")]
        [InlineData("")]
        public void JsonExtensions_RefusesWhatTheConvertersDoNotTake(string json)
        {
            Assert.False(json.TryDeserializeJson(out Settings _, JsonExtensions.GetDefaultSerializerOptions()));
        }

        [Fact]
        public void JsonExtensions_SerializesNullToAnEmptyString()
        {
            Assert.Equal(string.Empty, ((Settings)null).ToSerializedJson());
        }

        [Fact]
        public void XmlExtensions_RoundTripAndReadTheBodyOfASoapEnvelope()
        {
            string xml = new Echo { Text = "hi" }.ToSerializedXml(requiredXmlNamespace: true);
            const string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + "<Echo xmlns=\"urn:any\"><Text>from soap</Text></Echo></s:Body></s:Envelope>";

            Assert.Equal("<Echo><Text>hi</Text></Echo>", xml);
            Assert.StartsWith("<?xml", new Echo { Text = "hi" }.ToSerializedXml(requiredXmlDeclaration: true));
            Assert.True(xml.TryXmlDeserialize(out Echo echo));
            Assert.Equal("hi", echo.Text);
            Assert.True(soap.TryParseSoapEnvelope(out Echo fromSoap));
            Assert.Equal("from soap", fromSoap.Text);
            Assert.False("<Echo>".TryXmlDeserialize(out Echo _));
            Assert.False("<Envelope/>".TryParseSoapEnvelope(out Echo _));
        }

        [Fact]
        public void XmlIoSerializerAndDataContractReader_WriteAndReadObjects()
        {
            using var dir = new TempDir();
            string file = Path.Combine(dir.Path, "echo.xml");

            XmlIoSerializer<Echo>.Serialize(new Echo { Text = "saved" }, file);

            Assert.True(File.ReadAllText(file).TryXmlDeserialize(out Echo echo));
            Assert.Equal("saved", echo.Text);
            Assert.Equal("n", ObjectSerializeDeserializeUtility.ReadToObject<Contract>("{\"name\":\"n\"}").Name);
            Assert.Null(ObjectSerializeDeserializeUtility.ReadToObject<Contract>("{bad"));
        }

        [Fact]
        public void JsonSerializerOptionsUtility_WritesEnumsByNameAndReadsThemBack()
        {
            string json = JsonSerializer.Serialize(DayOfWeek.Friday, JsonSerializerOptionsUtility.JsonSerializeConverterOptions());

            Assert.Equal("\"Friday\"", json);
            Assert.Equal(DayOfWeek.Monday, JsonSerializer.Deserialize<DayOfWeek>("1", JsonSerializerOptionsUtility.JsonSerializeOverLoadedConverterOptions()));
        }
    }
}
