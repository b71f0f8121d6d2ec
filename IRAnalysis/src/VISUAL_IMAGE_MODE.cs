namespace IRAnalysis
{
    /// <summary>
    /// Which picture a TIFF analysis window shows; IR, VI and SHOOT have the values of ScreenModel.
    /// </summary>
    public enum VISUAL_IMAGE_MODE
    {
        VIEW_MODE_IR = 3,         //红外
        VIEW_MODE_VI = 4,         //可见光
        VIEW_MODE_SHOOT = 9,      //拍摄图
        VIEW_MODE_VI_MIN = 5,     //画中画(小)
        VIEW_MODE_VI_MAX = 6,     //画中画(大)
        VIEW_MODE_SYNTHETISM = 7  //融合
    }
}
