/*
 * Packs three dictionaries of save records (curriculums, lectures and sections) into three strings
 * for Unity serialization, and unpacks them again. SetupForSaving turns each dictionary's values
 * into JSON with JsonUtility and joins them with '*', leaving the keys out. ParseJSONDictionary
 * splits one of those strings back into pieces, deserializes each piece as the class its type
 * argument selects, and keys it again by that object's own dictionary id.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [System.Serializable]
    public class Curriculums
    {
        /// <summary>
        /// The separator goes only between entries, never after the last, so a split gives back one
        /// piece per record.
        /// </summary>
        private const char SAVE_SEPERATE_CHAR = '*';

        //Divided into 3 so we can quickly deserialize it on bootup
        [SerializeField] private string curriculumDictionary;
        [SerializeField] private string lectureDictionary;
        [SerializeField] private string sectionDictionary;

        public string CurriculumDictionary { get { return curriculumDictionary; } }
        public string LectureDictionary { get { return lectureDictionary; } }
        public string SectionDictionary { get { return sectionDictionary; } }

        //Public Methods
        public void SetupForSaving(
            Dictionary<string,SaveData> _curriculumDictionary, 
            Dictionary<string, SaveData> _lectureDictionary, 
            Dictionary<string, SaveData> _sectionDictionary)
        {
            // The strings are snapshots taken at this call; later changes to the dictionaries
            // appear only after it runs again.
            this.curriculumDictionary = GetJSON(_curriculumDictionary);
            this.lectureDictionary = GetJSON(_lectureDictionary);
            this.sectionDictionary = GetJSON(_sectionDictionary);
        }

        //JSON UTILITY
        private string GetJSON(Dictionary<string, SaveData> _dictionary)
        {
            // Example: three records serialize as first*second*third, and an empty dictionary
            // gives an empty string.
            StringBuilder json = new StringBuilder();
            int count = _dictionary.Count;
            int i = 0;
            foreach (SaveData saveData in _dictionary.Values)
            {
                json.Append(JsonUtility.ToJson(saveData));
                if (i < count - 1) json.Append(SAVE_SEPERATE_CHAR);
                i++;
            }
            return json.ToString();
        }
        /// <summary>
        /// _type selects the class: 0 curriculum, 1 lecture, anything else section. Keys are
        /// rebuilt from the parsed objects, so duplicate keys throw. An empty string, saved from an
        /// empty dictionary, yields no pieces.
        /// </summary>
        public Dictionary<string, SaveData> ParseJSONDictionary(string _json, int _type)
        {
            Dictionary<string, SaveData> dictionary = new Dictionary<string, SaveData>();
            string[] sections = _json.Split(new[] { SAVE_SEPERATE_CHAR }, System.StringSplitOptions.RemoveEmptyEntries);
            int count = sections.Length;
            switch (_type)
            {
                case TypeDictionary.Curriculum:
                    for (int i = 0; i < count; i++)
                    {
                        Curriculum curriculum = (Curriculum)JsonUtility.FromJson(sections[i], typeof(Curriculum));
                        // The curriculum key is built straight from the enum number, matching
                        // Curriculum.GetDictionaryID.
                        dictionary.Add(((int)curriculum.CurriculumType).ToString(), curriculum);
                    }
                    break;

                case TypeDictionary.Lecture:
                    for (int i = 0; i < count; i++)
                    {
                        Lecture lecture = (Lecture)JsonUtility.FromJson(sections[i], typeof(Lecture));
                        // Lecture keys take the curriculum-and-id form from
                        // Lecture.GetDictionaryID.
                        dictionary.Add(lecture.GetDictionaryID(), lecture);
                    }
                    break;

                default:
                    for (int i = 0; i < count; i++)
                    {
                        Section section = (Section)JsonUtility.FromJson(sections[i], typeof(Section));
                        dictionary.Add(section.GetDictionaryID(), section);
                    }
                    break;
            }
            return dictionary;
        }
    }
}
