/*
 * The word pool of one category, read from its XML file in Resources/Words/Basic. While all words
 * are unlocked, the category's file in Resources/Words/Extra is added to the pool.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class Secretwords
    {
        [XmlElement("Word")]
        public List<Word> Word = new List<Word>();

        public static Secretwords Load(string category)
        {
            Secretwords pool = Read("Words/Basic/" + category);

            if (WordManagement.IsAllWordUnlocked())
            {
                pool.Word.AddRange(Read("Words/Extra/" + category).Word);
            }

            return pool;
        }

        private static Secretwords Read(string path)
        {
            TextAsset wordFile = Resources.Load<TextAsset>(path);

            using (StringReader reader = new StringReader(wordFile.text))
            {
                return new XmlSerializer(typeof(Secretwords)).Deserialize(reader) as Secretwords;
            }
        }
    }
}
