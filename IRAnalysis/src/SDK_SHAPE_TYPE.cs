namespace IRAnalysis
{
    /// <summary>
    /// The measurement tool chosen in an analysis window, and the kind of a drawn shape.
    /// SHAPE_TYPE_NONE is the same value as SDK_SHAPEID_NONE: no tool chosen.
    /// </summary>
    public enum SDK_SHAPE_TYPE
    {
        SDK_SHAPEID_NONE = 0,
        SHAPE_TYPE_NONE = SDK_SHAPEID_NONE,
        SDK_SHAPEID_SPOT = 1,   //点
        SDK_SHAPEID_LINE = 2,   //线
        SDK_SHAPEID_BOX = 3,    //矩形
        SDK_SHAPEID_ELIPSE = 4, //椭圆
        SDK_SHAPEID_POLYGON = 5,//多边形
        SDK_SHAPEID_LABEL = 6,  //标签
        SDK_SHAPEID_OTHERS = 7  //选择
    }
}
