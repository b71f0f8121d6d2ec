using System.Collections.Generic;

namespace HproseDLL
{
    /// <summary>
    /// A server retrieval request: collection and task, and a geographic shape ("polygon" with
    /// Coordinatess as longitude, latitude pairs, or a point with Radius in metres).
    /// </summary>
    public class RetrieveCondition
    {
        public string Collection { get; set; }
        public string TaskName { get; set; }
        public string Shape { get; set; }
        public List<double[]> Coordinatess { get; set; }
        public double Radius { get; set; }
    }
}
