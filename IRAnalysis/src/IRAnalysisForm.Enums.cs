using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace IRAnalysis
{
    /// <summary>
    /// 红外测温图谱分析模块（除去生成温度曲线图功能）
    /// </summary>
    public partial class IRAnalysisForm : AnalysisForm
    {
        /// <summary> 显示温度的鼠标方向
        /// </summary>
        public enum MouseDirection
        {
            /// <summary> 水平
            /// </summary>
            Herizontal = 0,
            /// <summary> 垂直
            /// </summary>
            Vertical,
            /// <summary> 斜
            /// </summary>
            Declining,
            /// <summary> 无方向
            /// </summary>
            None
        }

        /// <summary> 温度单位转换
        /// </summary>
        public enum TEMP_UNIT_CONVERSION
        {
            /// <summary> 摄氏度到华氏度
            /// </summary>
            C_TO_F = 1,
            /// <summary> 摄氏度到绝对温度开始
            /// </summary>
            C_TO_K,
            /// <summary> 华氏度到摄氏度
            /// </summary>
            F_TO_C,
            /// <summary> 华氏度到绝对温度开始
            /// </summary>
            F_TO_K,
            /// <summary> 绝对温度开始到摄氏度
            /// </summary>
            K_TO_C,
            /// <summary> 绝对温度开始到华氏度
            /// </summary>
            K_TO_F
        }
    }
}
