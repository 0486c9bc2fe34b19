/*
 * Extension methods that count a ReoGrid worksheet's used rows and columns, returning 0 for a null
 * worksheet. Each starts from the worksheet's max content index and adds one only when a cell
 * exists at that index in the first column or row.
 */
using unvell.ReoGrid;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// ReoGrid扩充方法
    /// </summary>
    public static class ReoGridControlExtension
    {
        /// <summary>
        /// 获取行数
        /// </summary>
        /// <param name="worksheet"></param>
        /// <returns></returns>
        public static int GetRowCount(this Worksheet worksheet)
        {
            if (worksheet == null)
            {
                return 0;
            }

            int count = worksheet.MaxContentRow;

            // Adds one only when GetCell returns a cell in column 0 of the last content row. For
            // example, MaxContentRow 4 gives 5 with a cell there and 4 without.
            Cell cell = worksheet.GetCell(worksheet.MaxContentRow, 0);
            if (cell != null)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// 获取ColCount
        /// </summary>
        /// <param name="worksheet"></param>
        /// <returns></returns>
        public static int GetColCount(this Worksheet worksheet)
        {
            if (worksheet == null)
            {
                return 0;
            }

            int count = worksheet.MaxContentCol;

            // Mirrors the row count by checking row 0 of the last content column.
            Cell cell = worksheet.GetCell(0, worksheet.MaxContentCol);
            if (cell != null)
            {
                count++;
            }
            return count;
        }
    }
}
