/*
 * Bundles a DataGridViewEx with the CellPainting arguments of one cell and passes them as one
 * object. Both references are stored as given and exposed read-only; because CellPaintingArgs is
 * the original event object, setting Handled on it affects the grid's own painting event.
 */
using System;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// DataGridViewEx 单元格的绘制事件参数.
    /// </summary>
    public class DataGridViewExCellRenderEventArgs : EventArgs
    {
        #region 构造函数

        public DataGridViewExCellRenderEventArgs(DataGridViewEx dataGridView, DataGridViewCellPaintingEventArgs cellPaintingArgs)
        {
            _dataGridView = dataGridView;
            _cellPaintingArgs = cellPaintingArgs;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取要绘制单元格的 DataGridViewEx.
        /// </summary>
        public DataGridViewEx DataGridView
        {
            get
            {
                return _dataGridView;
            }
        }

        /// <summary>
        /// 获取 CellPainting 事件的参数.
        /// </summary>
        public DataGridViewCellPaintingEventArgs CellPaintingArgs
        {
            get
            {
                return _cellPaintingArgs;
            }
        }

        #endregion


        DataGridViewEx _dataGridView;
        DataGridViewCellPaintingEventArgs _cellPaintingArgs;
    }
}
