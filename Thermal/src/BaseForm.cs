namespace Thermal
{
    /// <summary>
    /// Base of the main window. The borderless-window members it uses (ReleaseCapture,
    /// SendMessage, WM_SYSCOMMAND and the WMSZ_* sizing codes for the title-bar drag and the
    /// edge resize) are those of the analysis windows' base, so they are inherited from there.
    /// </summary>
    public class BaseForm : IRAnalysis.AnalysisForm
    {
    }
}
