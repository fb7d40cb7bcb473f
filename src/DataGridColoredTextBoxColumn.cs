/*
 * A DataGrid text column that paints selected rows with a fixed background color and black text,
 * choosing those rows by looking up the row index in a Hashtable the caller supplies.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WordByLocaAccessPerson.ClassLib
{
    public class DataGridColoredTextBoxColumn : DataGridTextBoxColumn
    {
        /// <summary>
        /// Keys must be boxed int row indexes, because a long key of 3 does not match row 3.
        /// </summary>
        private Hashtable HTRed;
        private Color colorRed;
        public DataGridColoredTextBoxColumn(Hashtable htRed, Color color): base()
        {   
            HTRed=htRed;
            colorRed=color;
        }
        protected override void Paint(Graphics g, Rectangle bounds, System.Windows.Forms.CurrencyManager source,  int rowNum,  System.Drawing.Brush backBrush,  System.Drawing.Brush foreBrush,  bool alignToRight)
        {
            bool bNewBrush = false;
            try
            {
                if(HTRed.ContainsKey(rowNum))
                {
                    // A gradient whose start and end colors are equal fills as a solid color.
                    backBrush = new LinearGradientBrush(bounds,colorRed,colorRed,LinearGradientMode.BackwardDiagonal);	
                    foreBrush = new SolidBrush(Color.Black);
                    bNewBrush = true;
                }
            }
            catch(System.Exception exp)
            {
                throw new System.Exception(exp.Message);
            }
            finally
            {
                // The cell is painted in finally so it is drawn even if the lookup throws, and
                // only brushes created here are disposed, never the grid's own.
                base.Paint(g,bounds,source,rowNum,backBrush,foreBrush,alignToRight);
                // 释放本次绘制新建的画刷
                if(bNewBrush)
                {
                    backBrush.Dispose();
                    foreBrush.Dispose();
                }
            }
        }
    }
}
