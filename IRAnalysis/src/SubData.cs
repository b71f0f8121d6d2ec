namespace IRAnalysis
{
    /// <summary>
    /// One value of a measurement line, e.g. the maximum of a rectangle: name and value (text).
    /// </summary>
    public class SubData
    {
        public string name;
        public string value;

        public SubData()
        {
        }

        public SubData(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
