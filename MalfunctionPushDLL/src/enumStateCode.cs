namespace MalfunctionPushDLL
{
    /// <summary>
    /// 推送结果状态码
    /// </summary>
    public enum enumStateCode
    {
        OK,
        FunctionErr
    }
}
