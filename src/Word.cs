/*
 * One secret word. The two words of a pair share Matchingwordid.
 */
using System.Xml.Serialization;

namespace PelsaDex.UndercoverID
{
    public class Word
    {
        [XmlAttribute]
        public int Id { get; set; }

        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        public int Matchingwordid { get; set; }
    }
}
