/*
 * These tests round-trip LicenceInformation through DataContractSerializer and UTF-8 XML text. One
 * checks that the five declared members survive. One edits the XML as a string to add an element
 * the contract doesn't declare and expects it to be kept in ExtensionData and written back out.
 * One checks that PropertyChanged is raised only when a value actually changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using DllExport.SaaS;
using Xunit;

namespace DllExport.Tests
{
    public class LicenceInformationTests
    {
        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(LicenceInformation));

        static string Write(LicenceInformation licence)
        {
            var stream = new MemoryStream();
            serializer.WriteObject(stream, licence);
            // Write returns text rather than a stream so a test can edit the XML with string
            // operations before reading it back.
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static LicenceInformation Read(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
                return (LicenceInformation)serializer.ReadObject(reader);
        }

        [Fact]
        public void RoundTripKeepsEveryMember()
        {
            var licence = Read(Write(new LicenceInformation
            {
                ActivationCode = "AC-1", CodeTiers = "T42", LicenceID = 7, Type = "SaaS", WebKey = "WK-9"
            }));

            Assert.Equal("AC-1", licence.ActivationCode);
            Assert.Equal("T42", licence.CodeTiers);
            Assert.Equal(7, licence.LicenceID);
            Assert.Equal("SaaS", licence.Type);
            Assert.Equal("WK-9", licence.WebKey);
        }

        [Fact]
        public void UndeclaredMemberSurvivesReadThenWrite()
        {
            // The Replace works only if the root element is written as LicenceInformation. It puts
            // Seats after every declared member, inside the root's default namespace.
            string xml = Write(new LicenceInformation { LicenceID = 3 })
                .Replace("</LicenceInformation>", "<Seats>12</Seats></LicenceInformation>");

            var licence = Read(xml);

            Assert.NotNull(licence.ExtensionData);
            // Writing the object again must give back the element it was read with, even though no
            // property holds it.
            Assert.Contains("<Seats>12</Seats>", Write(licence));
        }

        [Fact]
        public void PropertyChangedFiresOnlyForRealChanges()
        {
            var licence = new LicenceInformation();
            var raised = new List<string>();
            licence.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            // The same value is assigned twice, so the second assignment is not a change: the
            // expected list has ActivationCode once, then LicenceID for 5 and for 6 but not for
            // the repeated 5.
            string code = "AC-1";

            licence.ActivationCode = code;
            licence.ActivationCode = code;
            licence.LicenceID = 5;
            licence.LicenceID = 5;
            licence.LicenceID = 6;

            Assert.Equal(new[] { "ActivationCode", "LicenceID", "LicenceID" }, raised);
        }
    }
}
