/*
 * Record for one measurement shape: its number, name and type, the two points or polygon point
 * list, the average, max and min temperatures over it, and the controls that draw it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace IRAnalysis
{
    public class ShapeSet
    {
        public int no;//图形的序号
        public string name;//图形的名称
        public SDK_SHAPE_TYPE type;
        public Point point1;
        public Point point2;
        public float tempAvr;//温度平均值
        public float tempMax;//温度最大值
        public float tempMin;//温度最小值
        public int pointCount; //点的个数（只多边形用到）
        public List<Point> pointList;//点集（只多边形用到）
        public ShapeControl shape;//形状控件引用
        public LabelControl label;
        public TempMarkControl markMax,markMin;
        public int dataNo;
    }
}
