/*
 * Supplies fixed option lists for WPF pickers. These are font sizes 1 to 256 plus a shorter set of
 * common sizes, several pixel ranges written as strings like '5px', and four scroll directions.
 * Each collection is filled in its constructor. FontSizeList also offers a lazily created shared
 * instance.
 */
using Evtavo.Platform.Models;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Evtavo.Platform.Models
{
    /// <summary>
    /// 字体大小显示列表
    /// </summary>
    public class FontSizeList : ObservableCollection<double>
    {
        public FontSizeList()
        {
            // Fills 256 entries, 1 through 256, stored as doubles.
            for (int i = 1; i <= 256; i++)
            {
                this.Add(i);
            }            
        }

        private ObservableCollection<int> simpleFontSize;
        /// <summary>
        /// 常用字号
        /// </summary>
        /// <returns>常用字号列表</returns>
        public ObservableCollection<int> GetSimpleFontSizeList()
        {
            // Each call builds a new collection of twelve sizes and replaces the field, so lists
            // returned earlier are not affected by later calls.
            simpleFontSize = new ObservableCollection<int>();
            simpleFontSize.Add(8);
            simpleFontSize.Add(10);
            simpleFontSize.Add(12);
            simpleFontSize.Add(14);
            simpleFontSize.Add(16);
            simpleFontSize.Add(18);
            simpleFontSize.Add(24);
            simpleFontSize.Add(32);
            simpleFontSize.Add(48);
            simpleFontSize.Add(64);
            simpleFontSize.Add(72);
            simpleFontSize.Add(96);
            return simpleFontSize;
        }
        public static FontSizeList _instance;
        /// <summary>
        /// Created on the first call and reused after that; _instance is public, so code that
        /// assigns it changes what later calls return.
        /// </summary>
        public static FontSizeList GetInstance()
        {
            if (_instance==null)
            {
                _instance = new FontSizeList();
            }
            return _instance;
        }
    }


    /// <summary>
    /// LED文本显示列表
    /// </summary>
    public class NumPxList : ObservableCollection<string>
    {
        public NumPxList()
        {
            // Yields 36 entries, '0px' through '35px'.
            for (int i = 0; i < 36; i++)
            {
                //把i转为带px的字符串保存在列表中
                this.Add(string.Format("{0}px", i));
            }
        }
    }

    public class NumPxListF : ObservableCollection<string>
    {
        public NumPxListF()
        {
            // Yields 72 entries, '-36px' through '35px'; the upper bound is exclusive, as in the
            // other lists.
            for (int i = -36; i < 36; i++)
            {
                //把i转为带px的字符串保存在列表中
                this.Add(string.Format("{0}px", i));
            }
        }
    }

    /// <summary>
    /// 背景label删除显示范围
    /// </summary>
    public class NumPxListFrom1 : ObservableCollection<string>
    {
        public NumPxListFrom1()
        {
            // Yields 35 entries, '1px' through '35px'.
            for (int i = 1; i < 36; i++)
            {
                //把i转为带px的字符串保存在列表中
                this.Add(string.Format("{0}px", i));
            }
        }
    }

    /// <summary>
    /// 圆角显示范围
    /// </summary>
    public class NumPxListFrom2 : ObservableCollection<string>
    {
        public NumPxListFrom2()
        {
            // Yields only '1px', '2px' and '3px'.
            for (int i = 1; i < 4; i++)
            {
                //把i转为带px的字符串保存在列表中
                this.Add(string.Format("{0}px", i));
            }
        }
    }

    /// <summary>
    /// 滚动
    /// </summary>
    public class ScrollList : ObservableCollection<string>
    {
        public ScrollList()
        {
            // The four directions are added in fixed order, giving indexes 0 to 3: right-to-left,
            // bottom-to-top, left-to-right, top-to-bottom.
            this.Add("从右向左");
            this.Add("从下往上");
            this.Add("从左往右");
            this.Add("从上往下");
        }
    }
}
