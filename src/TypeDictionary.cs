namespace SchoolProject
{
    /// <summary>
    /// The kinds Curriculums.ParseJSONDictionary tells apart: 0 curriculum, 1 lecture, anything
    /// else section.
    /// </summary>
    public static class TypeDictionary
    {
        public const int Curriculum = 0;
        public const int Lecture = 1;
        public const int Section = 2;
    }
}
