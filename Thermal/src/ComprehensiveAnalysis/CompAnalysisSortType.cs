namespace ComprehensiveAnalysis
{
    /// <summary>
    /// Order of the analysis results.
    /// </summary>
    public enum CompAnalysisSortType
    {
        /// <summary>by time</summary>
        Time,
        /// <summary>by the files' time</summary>
        FileSortByTime
    }
}
