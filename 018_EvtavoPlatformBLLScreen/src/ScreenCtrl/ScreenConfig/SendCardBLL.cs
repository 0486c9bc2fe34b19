/*
 * Lays out a uniform grid of scan boards on a screen and numbers the order in which they are
 * chained. It first builds a rows-by-columns array of ScanInfo with pixel positions. It then walks
 * the grid in a snake pattern whose start corner and direction come from connectType, giving each
 * board a running ConnectIndex. Finally it appends the boards to the caller's list row by row, so
 * list order follows position, not chain order.
 */
using Evtavo.Platform.BLL.Screen.ScreenCtrl.ScreenConfig.Model;
using Evtavo.Platform.DAL.Player.Access.ScreenConfig.Model;

using System.Collections.Generic;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.ScreenConfig
{
    /// <summary>
    ///  接收卡显示状态逻辑处理类
    /// </summary>
    public class SendCardBLL
    {
        /// <summary>
        /// 获取简易的屏幕信息
        /// </summary>
        /// <param name="scanBdCols">扫描板在屏幕上的列数</param>
        /// <param name="scanBdRows">扫描板在屏幕上的行数</param>
        /// <param name="xOffset">x方向的偏移，单位像素点</param>
        /// <param name="yOffset">y方向的偏移，单位像素点</param>
        /// <param name="scanBdWidth">扫描板宽度，单位像素点</param>
        /// <param name="scanBdHeight">扫描板高度，单位像素点</param>
        /// <param name="connectType">扫描板串联方式.见ScanBoardConnectType</param>
        /// <param name="list">存储返回的扫描板信息,发送给SetScanBoad转换成自定义信息</param>
        /// <returns> 成功返回true，失败返回false </returns>
        public bool ASimpleScreenInfo(int scanBdCols, int scanBdRows, 
            int xOffset, int yOffset, int scanBdWidth, int scanBdHeight, 
            ScanBoardConnectType connectType, List<ScanInfo> list)
        {
            try
            {
                // Indexed [row, column]. A negative row or column count makes this allocation
                // throw, which the catch turns into false. A zero count gives an empty grid, adds
                // nothing and still returns true.
                var tempList = new ScanInfo[scanBdRows, scanBdCols];
                for (int h = 0; h < scanBdRows; h++)
                {
                    for (int l = 0; l < scanBdCols; l++)
                    {
                        var scanInfo = new ScanInfo();
                        // The port index and the in-port offsets are fixed at 0 for every board in
                        // this simple layout.
                        scanInfo.PortIndex = 0;
                        scanInfo.Height = scanBdHeight;
                        scanInfo.Width = scanBdWidth;
                        scanInfo.XInPort = 0;
                        scanInfo.YInPort = 0;
                        // Position is the board's grid cell times its size plus the offset. For
                        // example, width 128, xOffset 10 and column 2 give X = 266; Y works the
                        // same way with height, yOffset and row.
                        scanInfo.X = l * scanBdWidth + xOffset;
                        scanInfo.Y = h * scanBdHeight + yOffset;
                        tempList[h, l] = scanInfo;
                    }
                }
                // When flag is false the current line runs forward (left to right, or top to
                // bottom); it flips after every line, producing the snake chain. Cases whose first
                // line starts at the right edge (horizontal) or the bottom edge (vertical) set it
                // to true first.
                bool flag = false;
                // Running chain number; it starts at 0 and, after any matched case, ends at
                // rows*cols-1.
                int num = 0;
                // A connectType matching none of the eight cases leaves every ConnectIndex
                // untouched by this method, but the boards are still added and true is returned.
                switch (connectType)
                {
                    case ScanBoardConnectType.LeftTop_Horizontal:
                        // Rows go top to bottom and the first row runs left to right. For 2 rows
                        // by 3 columns, the top row reads 0,1,2 and the bottom row 5,4,3.
                        for (int i = 0; i < scanBdRows; i++)
                        {
                            bool flag3 = flag;
                            if (flag3)
                            {
                                for (int j = scanBdCols - 1; j > -1; j--)
                                {
                                    tempList[i, j].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int k = 0; k < scanBdCols; k++)
                                {
                                    tempList[i, k].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.LeftBottom_Horizontal:
                        // Rows go bottom to top and the first row runs left to right. In a 2-by-3
                        // grid, the bottom row reads 0,1,2 and the top row 5,4,3, left to right.
                        for (int m = scanBdRows - 1; m > -1; m--)
                        {
                            bool flag4 = flag;
                            if (flag4)
                            {
                                for (int n = scanBdCols - 1; n > -1; n--)
                                {
                                    tempList[m, n].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num2 = 0; num2 < scanBdCols; num2++)
                                {
                                    tempList[m, num2].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.RightTop_Horizontal:
                        // Starting reversed, the top row runs right to left. A 2-by-3 grid reads
                        // 2,1,0 on top and 3,4,5 on the bottom, left to right.
                        flag = true;
                        for (int num3 = 0; num3 < scanBdRows; num3++)
                        {
                            bool flag5 = flag;
                            if (flag5)
                            {
                                for (int num4 = scanBdCols - 1; num4 > -1; num4--)
                                {
                                    tempList[num3, num4].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num5 = 0; num5 < scanBdCols; num5++)
                                {
                                    tempList[num3, num5].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.RightBottom_Horizontal:
                        // The bottom row comes first and runs right to left, then lines alternate
                        // upward. A 2-by-3 grid reads 2,1,0 on the bottom and 3,4,5 on top, left
                        // to right.
                        flag = true;
                        for (int num6 = scanBdRows - 1; num6 > -1; num6--)
                        {
                            bool flag6 = flag;
                            if (flag6)
                            {
                                for (int num7 = scanBdCols - 1; num7 > -1; num7--)
                                {
                                    tempList[num6, num7].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num8 = 0; num8 < scanBdCols; num8++)
                                {
                                    tempList[num6, num8].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.LeftTop_Vertical:
                        // Columns go left to right and the first column runs top to bottom. For 3
                        // rows by 2 columns, the left column reads 0,1,2 downward and the right
                        // column 5,4,3.
                        for (int num9 = 0; num9 < scanBdCols; num9++)
                        {
                            bool flag7 = flag;
                            if (flag7)
                            {
                                for (int num10 = scanBdRows - 1; num10 > -1; num10--)
                                {
                                    tempList[num10, num9].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num11 = 0; num11 < scanBdRows; num11++)
                                {
                                    tempList[num11, num9].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.LeftBottom_Vertical:
                        // Columns go left to right, but the first column runs bottom to top. A
                        // 3-by-2 grid reads 2,1,0 downward on the left and 3,4,5 on the right.
                        flag = true;
                        for (int num12 = 0; num12 < scanBdCols; num12++)
                        {
                            bool flag8 = flag;
                            if (flag8)
                            {
                                for (int num13 = scanBdRows - 1; num13 > -1; num13--)
                                {
                                    tempList[num13, num12].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num14 = 0; num14 < scanBdRows; num14++)
                                {
                                    tempList[num14, num12].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.RightTop_Vertical:
                        // Columns go right to left and the first column runs top to bottom. A
                        // 3-by-2 grid reads 0,1,2 downward on the right and 5,4,3 on the left.
                        for (int num15 = scanBdCols - 1; num15 > -1; num15--)
                        {
                            bool flag9 = flag;
                            if (flag9)
                            {
                                for (int num16 = scanBdRows - 1; num16 > -1; num16--)
                                {
                                    tempList[num16, num15].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num17 = 0; num17 < scanBdRows; num17++)
                                {
                                    tempList[num17, num15].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                    case ScanBoardConnectType.RightBottom_Vertical:
                        // Columns go right to left, starting at the bottom. A 3-by-2 grid reads
                        // 2,1,0 downward on the right and 3,4,5 on the left.
                        flag = true;
                        for (int num18 = scanBdCols - 1; num18 > -1; num18--)
                        {
                            bool flag10 = flag;
                            if (flag10)
                            {
                                for (int num19 = scanBdRows - 1; num19 > -1; num19--)
                                {
                                    tempList[num19, num18].ConnectIndex = num++;
                                }
                            }
                            else
                            {
                                for (int num20 = 0; num20 < scanBdRows; num20++)
                                {
                                    tempList[num20, num18].ConnectIndex = num++;
                                }
                            }
                            flag = !flag;
                        }
                        break;
                }
                // Boards are appended in row-major position order, not chain order. The list is
                // only appended to, so any existing entries stay ahead of these.
                for (int ii = 0; ii < scanBdRows; ii++)
                {
                    for (int jj = 0; jj < scanBdCols; jj++)
                    {
                        list.Add(tempList[ii, jj]);
                    }
                }
            }
            catch
            {
                // Any exception, such as one from a negative dimension or a null list, turns into
                // false instead of propagating.
                return false;
            }
            return true;
        }
    }
}
