namespace ValvaVik
{
    /// <summary>
    /// 功能代码枚举: what the map dialog returns when saved.
    /// </summary>
    public enum FunctionCode
    {
        /*截取地图图片 (MapImg)*/
        GETIMG,

        /*地理筛选: the drawn circle or polygon, converted back to WGS-84*/
        SCREENING,
    }
}
