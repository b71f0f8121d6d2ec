namespace IRAnalysis
{
    /// <summary>
    /// The view of a TIFF analysis window, as held in its image_model field:
    /// 3 = the IR frame, 4 = the visible frame, 9 = the captured (cover) picture.
    /// </summary>
    public enum ScreenModel
    {
        shoot_ir_model = 3,
        shoot_visual_model = 4,
        file_model = 9
    }
}
