using System.Collections.Generic;

namespace HproseDLL
{
    /// <summary>
    /// One department of the server's department tree, with its sub-departments.
    /// </summary>
    public class DeptTreeResult
    {
        public int Id { get; set; }
        public string Tname { get; set; }
        public List<DeptTreeResult> ListSubDept { get; set; }
    }
}
