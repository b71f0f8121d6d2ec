/*
 * Keeps five kinds of analysis shape sets (spot, rect, ellipse, line, polygon) in separate lists,
 * each with its own pool of released numbers. PaintOnGraphic draws every set by moving the
 * Graphics origin to each element's Location, painting it in local coordinates and then resetting
 * the transform. The newXNo methods hand out per-kind numbers and prefer the most recently freed
 * one. The removeX methods take a set out of its list and put its number back into that kind's
 * pool. Numbering is separate per kind, so a spot and a rect can both be number 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// A number stays unique within one kind only if callers take it from newXNo and add the set
    /// holding it to the matching list before asking again. newXNo inserts nothing itself, so two
    /// calls in a row with no freed numbers return the same value.
    /// </summary>
    public class ShapeSets
    {
        /// <summary>
        /// Element order in each list is the drawing order in PaintOnGraphic, so later sets of a
        /// kind paint over earlier ones.
        /// </summary>
        public List<ShapeSet> spotList;
        public List<ShapeSet> rectList;
        public List<ShapeSet> ellipseList;
        public List<ShapeSet> lineList;
        public List<ShapeSet> polygonList;
        /// <summary>
        /// Used as a stack: removeSpot appends a number and newSpotNo takes the last one, so the
        /// latest freed number is reused first. The other four free lists work the same way for
        /// their kinds.
        /// </summary>
        public List<int> freeSpotNos;     //可用被删除的spot序号
        public List<int> freeRectNos;     //可用被删除的Rect序号
        public List<int> freeEllipseNos;  //可用被删除的Ellipse序号
        public List<int> freeLineNos;     //可用被删除的Line序号
        public List<int> freePolygonNos;  //可用被删除的Polygon序号
        public int CurDataNo;             //当前所选数据的序号
        
        public ShapeSets()
        {
            // All lists start empty, so the first call to any newXNo returns 1.
            spotList = new List<ShapeSet>();
            rectList = new List<ShapeSet>();
            ellipseList = new List<ShapeSet>();
            lineList = new List<ShapeSet>();
            polygonList = new List<ShapeSet>();
            freeSpotNos = new List<int>();
            freeRectNos = new List<int>();
            freeEllipseNos = new List<int>();
            freeLineNos = new List<int>();
            freePolygonNos = new List<int>();

        }

        /// <summary>
        /// 把所有的shape画在传入的graphic对象上
        /// </summary>
        public void PaintOnGraphic(Graphics g)
        {
            //画spot解析数据
            foreach (ShapeSet ss in spotList)
            {
                //绘制Shape
                g.TranslateTransform(ss.shape.Location.X, ss.shape.Location.Y);
                // PaintMe draws relative to the origin moved by TranslateTransform, so each
                // element's drawing coordinates are local to its own Location.
                ss.shape.PaintMe(g);
                // ResetTransform goes back to identity instead of undoing only this translation,
                // so any transform the caller set on g before this call is also dropped for the
                // rest of the drawing.
                g.ResetTransform();

                //绘制Label
                g.TranslateTransform(ss.label.Location.X, ss.label.Location.Y);
                // The label is drawn after the shape, so it stays on top of the outline.
                ss.label.PaintMe(g);
                g.ResetTransform();
            }

            //画Rect解析数据
            foreach (ShapeSet ss in rectList)
            {
                //绘制Shape
                g.TranslateTransform(ss.shape.Location.X, ss.shape.Location.Y);
                // Unlike spots, rect, ellipse, line and polygon sets also draw their max and min
                // marks after the label.
                ss.shape.PaintMe(g);
                g.ResetTransform();

                //绘制Label
                g.TranslateTransform(ss.label.Location.X, ss.label.Location.Y);
                ss.label.PaintMe(g);
                g.ResetTransform();

                //绘制MarkMax
                if (ss.markMax != null && ss.markMax.Visible)
                {
                    // A mark is painted only when it exists and its Visible flag is set, so sets
                    // without marks draw nothing extra.
                    g.TranslateTransform(ss.markMax.Location.X, ss.markMax.Location.Y);
                    ss.markMax.PaintMe(g);
                    g.ResetTransform();
                }

                //绘制MarkMin
                if (ss.markMin != null && ss.markMin.Visible)
                {
                    g.TranslateTransform(ss.markMin.Location.X, ss.markMin.Location.Y);
                    ss.markMin.PaintMe(g);
                    g.ResetTransform();
                }
            }

            //画Ellipse解析数据
            foreach (ShapeSet ss in ellipseList)
            {
                //绘制Shape
                g.TranslateTransform(ss.shape.Location.X, ss.shape.Location.Y);
                ss.shape.PaintMe(g);
                g.ResetTransform();

                //绘制Label
                g.TranslateTransform(ss.label.Location.X, ss.label.Location.Y);
                ss.label.PaintMe(g);
                g.ResetTransform();

                //绘制MarkMax
                if (ss.markMax != null && ss.markMax.Visible)
                {
                    g.TranslateTransform(ss.markMax.Location.X, ss.markMax.Location.Y);
                    ss.markMax.PaintMe(g);
                    g.ResetTransform();
                }

                //绘制MarkMin
                if (ss.markMin != null && ss.markMin.Visible)
                {
                    g.TranslateTransform(ss.markMin.Location.X, ss.markMin.Location.Y);
                    ss.markMin.PaintMe(g);
                    g.ResetTransform();
                }
            }

            //画Line解析数据
            foreach (ShapeSet ss in lineList)
            {
                //绘制Shape
                g.TranslateTransform(ss.shape.Location.X, ss.shape.Location.Y);
                ss.shape.PaintMe(g);
                g.ResetTransform();

                //绘制Label
                g.TranslateTransform(ss.label.Location.X, ss.label.Location.Y);
                ss.label.PaintMe(g);
                g.ResetTransform();

                //绘制MarkMax
                if (ss.markMax != null && ss.markMax.Visible)
                {
                    g.TranslateTransform(ss.markMax.Location.X, ss.markMax.Location.Y);
                    ss.markMax.PaintMe(g);
                    g.ResetTransform();
                }

                //绘制MarkMin
                if (ss.markMin != null && ss.markMin.Visible)
                {
                    g.TranslateTransform(ss.markMin.Location.X, ss.markMin.Location.Y);
                    ss.markMin.PaintMe(g);
                    g.ResetTransform();
                }
            }

            //画Polygon解析数据
            foreach (ShapeSet ss in polygonList)
            {
                //绘制Shape
                g.TranslateTransform(ss.shape.Location.X, ss.shape.Location.Y);
                // Kinds are drawn in a fixed order of spots, rects, ellipses, lines, then
                // polygons, so polygons end up above everything else.
                ss.shape.PaintMe(g);
                g.ResetTransform();

                //绘制Label
                g.TranslateTransform(ss.label.Location.X, ss.label.Location.Y);
                ss.label.PaintMe(g);
                g.ResetTransform();

                //绘制MarkMax
                if (ss.markMax != null && ss.markMax.Visible)
                {
                    g.TranslateTransform(ss.markMax.Location.X, ss.markMax.Location.Y);
                    ss.markMax.PaintMe(g);
                    g.ResetTransform();
                }

                //绘制MarkMin
                if (ss.markMin != null && ss.markMin.Visible)
                {
                    g.TranslateTransform(ss.markMin.Location.X, ss.markMin.Location.Y);
                    ss.markMin.PaintMe(g);
                    g.ResetTransform();
                }
            }

        }

        /// <summary>
        /// 获取新键spot点序号
        /// </summary>
        /// <returns>返回新产生的序号</returns>
        public int newSpotNo()
        {
            if (freeSpotNos.Count > 0)
            {
                // Taking the last freed number gives last-in, first-out reuse. For example, after
                // removeSpot(2) then removeSpot(4) the pool is [2, 4], so this returns 4 and the
                // next call returns 2.
                int retNo = freeSpotNos.Last();
                /*删掉刚产生的此序号*/
                freeSpotNos.Remove(retNo);
                // List.Remove deletes the first entry equal to retNo, which holds the same value,
                // so the pool shrinks by exactly one.
                return retNo;
            }
            else
            {
                // Max throws InvalidOperationException on an empty sequence, so the empty list is
                // handled before it.
                if (spotList.Count == 0)
                    return 1;  //没有该类型Shape,用1作为起始号

                // With no freed numbers, the new number is one past the highest in use, so gaps
                // are never filled on this path: numbers {1, 2, 5} give 6.
                return (from t in this.spotList select t.no).Max() + 1;
            }
        }

        /// <summary>
        /// 获取新键Rect点序号
        /// </summary>
        /// <returns>返回新产生的序号</returns>
        public int newRectNo()
        {
            if (freeRectNos.Count > 0)
            {
                // Same pool-then-maximum rule as newSpotNo, applied to freeRectNos and rectList.
                int retNo = freeRectNos.Last();
                /*删掉刚产生的此序号*/
                freeRectNos.Remove(retNo);
                return retNo;
            }
            else
            {
                if (rectList.Count == 0)
                    return 1;  //没有该类型Shape,用1作为起始号

                return (from t in this.rectList select t.no).Max() + 1;
            }
        }

        /// <summary>
        /// 获取新键Ellipse点序号
        /// </summary>
        /// <returns>返回新产生的序号</returns>
        public int newEllipseNo()
        {
            if (freeEllipseNos.Count > 0)
            {
                // Same rule for ellipses; numbers never collide with other kinds because only
                // ellipseList and freeEllipseNos are consulted.
                int retNo = freeEllipseNos.Last();
                /*删掉刚产生的此序号*/
                freeEllipseNos.Remove(retNo);
                return retNo;
            }
            else
            {
                if (ellipseList.Count == 0)
                    return 1;  //没有该类型Shape,用1作为起始号

                return (from t in this.ellipseList select t.no).Max() + 1;
            }
        }

        /// <summary>
        /// 获取新键Polygon点序号
        /// </summary>
        /// <returns>返回新产生的序号</returns>
        public int newPolygonNo()
        {
            if (freePolygonNos.Count > 0)
            {
                // Same rule for polygons, using freePolygonNos and polygonList.
                int retNo = freePolygonNos.Last();
                /*删掉刚产生的此序号*/
                freePolygonNos.Remove(retNo);
                return retNo;
            }
            else
            {
                if (polygonList.Count == 0)
                    return 1;  //没有该类型Shape,用1作为起始号

                return (from t in this.polygonList select t.no).Max() + 1;
            }
        }

        /// <summary>
        /// 获取新键Line点序号
        /// </summary>
        /// <returns>返回新产生的序号</returns>
        public int newLineNo()
        {
            if (freeLineNos.Count > 0)
            {
                // Same rule for lines, using freeLineNos and lineList.
                int retNo = freeLineNos.Last();
                /*删掉刚产生的此序号*/
                freeLineNos.Remove(retNo);
                return retNo;
            }
            else
            {
                if (lineList.Count == 0)
                    return 1;  //没有该类型Shape,用1作为起始号

                return (from t in this.lineList select t.no).Max() + 1;
            }
        }

        public void removeSpot(int no)
        {
            // Find matches by number within this kind only, so removing spot 3 leaves a rect
            // numbered 3 untouched.
            this.spotList.Remove(this.spotList.Find(t => t.no == no));
            // Returning the number to the pool makes the next newSpotNo hand it out again before
            // growing past the maximum.
            this.freeSpotNos.Add(no);
        }

        public void removeRect(int no)
        {
            // Same removal rule for rects; the freed number goes to freeRectNos for newRectNo.
            this.rectList.Remove(this.rectList.Find(t => t.no == no));
            this.freeRectNos.Add(no);
        }

        public void removeEllipse(int no)
        {
            // Same removal rule for ellipses, feeding freeEllipseNos.
            this.ellipseList.Remove(this.ellipseList.Find(t => t.no == no));
            this.freeEllipseNos.Add(no);
        }

        public void removePolygon(int no)
        {
            // Same removal rule for polygons, feeding freePolygonNos.
            this.polygonList.Remove(this.polygonList.Find(t => t.no == no));
            this.freePolygonNos.Add(no);
        }

        public void removeLine(int no)
        {
            // Same removal rule for lines, feeding freeLineNos.
            this.lineList.Remove(this.lineList.Find(t => t.no == no));
            this.freeLineNos.Add(no);
        }

    }
}
