/*
 * Generates XAML string entries for translated resources. ImportLang reads a spreadsheet into a
 * DataTable. For each value of the Chinese dictionary it finds the first row whose first column
 * matches, formats the English and Japanese columns under that value's key, and writes the
 * collected lists to numbered text files. The two private helpers look up a key by value or a
 * value by key by position, which relies on the dictionary enumerating Keys and Values in the same
 * order.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Custom;
using System;
using System.Data;
using Wpf = System.Windows;
using Forms= System.Windows.Forms;
using System.Windows;

namespace Evtavo.ViPlex.Express.ViewModel
{
    public static class LangManager
    {
        public static void ImportLang()
        {
            //赋值，为了抠出Key值
            ResourceDictionary ZH, EN, JP;
            ZH = new ResourceDictionary();
            EN = new ResourceDictionary();
            JP = new ResourceDictionary();
            ZH.Source = new Uri(System.Windows.Forms.Application.StartupPath + "/Language/ZH.xaml", System.UriKind.RelativeOrAbsolute);
            EN.Source = new Uri(System.Windows.Forms.Application.StartupPath + "/Language/EN.xaml", System.UriKind.RelativeOrAbsolute);
            JP.Source = new Uri(System.Windows.Forms.Application.StartupPath + "/Language/JP.xaml", System.UriKind.RelativeOrAbsolute);

            System.Collections.Generic.List<string> List_Ja = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> List_En = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> List_key = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> List_Es = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> List_Fr = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> List_Ko = new System.Collections.Generic.List<string>();
            DataTable dtCSV = NPOIHelper.Import("e:\\a.xls");


            int i = 0;

            string ls_Code;

            // i is the position of the current value, and the inner walk over Keys stops at the
            // same position, so a match on the third value (i = 2) takes the third key. Values
            // with no matching row add nothing.
            foreach (object o in ZH.Values)
            {
                for (int j = 0; j < dtCSV.Rows.Count; j++)
                {
                    // Columns are used as Chinese text, English text and Japanese text, in that
                    // order.
                    string k_zh = dtCSV.Rows[j][0].ToString();
                    string v_en = dtCSV.Rows[j][1].ToString();
                    string v_ja = dtCSV.Rows[j][2].ToString();
                    if (k_zh == o.ToString())
                    {
                        int k = 0;
                        foreach (object l in ZH.Keys)
                        {
                            if (k == i)
                            {
                                // For key "A" and English text "Open" this gives <system:String
                                // x:Key = "A">Open</system:String>; the cell text goes in as-is.
                                string s_Item_En = string.Format("<system:String x:Key = \"{0}\">{1}</system:String>", l.ToString(), v_en);
                                string s_Item_Ja = string.Format("<system:String x:Key = \"{0}\">{1}</system:String>", l.ToString(), v_ja);
                                List_En.Add(s_Item_En);
                                List_Ja.Add(s_Item_Ja);
                                break;
                            }
                            k++;
                        }
                        // Only the first matching row is used for each value.
                        break;
                    }
                }
                i++;
            }
            
            // Every entry is followed by CRLF, so two entries give "e1\r\ne2\r\n" and an empty
            // list writes an empty string.
            ls_Code = "";            foreach (string s in List_En)            {                ls_Code = ls_Code + s + "\r\n";            }            FileManager.WriteToFile("e:\\ViPlexLang\\1.txt", ls_Code);
            ls_Code = "";            foreach (string s in List_Ja)            {                ls_Code = ls_Code + s + "\r\n";            }            FileManager.WriteToFile("e:\\ViPlexLang\\2.txt", ls_Code);
            ls_Code = "";            foreach (string s in List_key)            {                ls_Code = ls_Code + s + "\r\n";            }            FileManager.WriteToFile("e:\\ViPlexLang\\3.txt", ls_Code);
            ls_Code = "";            foreach (string s in List_Es)            {                ls_Code = ls_Code + s + "\r\n";            }            FileManager.WriteToFile("e:\\ViPlexLang\\4.txt", ls_Code);
            ls_Code = "";            foreach (string s in List_Ko)            {                ls_Code = ls_Code + s + "\r\n";            }            FileManager.WriteToFile("e:\\ViPlexLang\\5.txt", ls_Code);



        }

        public static void InitFile()
        {
        }

        #region 根据Key取对应值，根据Value取对应Key的字典方法

        /// <summary>
        /// Finds the key's position, then returns the value at that position; for a missing key the
        /// position equals the count, no value matches and null is returned.
        /// </summary>
        private static string GetDicValueByKey(ResourceDictionary dic, string key)
        {
            int i = 0, j = 0;
            foreach (Object k in dic.Keys)
            {
                if (k.ToString() == key)
                {
                    break;
                }
                i++;
            }

            foreach (Object v in dic.Values)
            {
                if (j == i)
                {
                    return v.ToString();
                }
                j++;
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetDicValueByKey: j stops at the first value whose text matches, and the key
        /// at index j is returned, or null when no value matches.
        /// </summary>
        private static string GetDicKeyByValue(ResourceDictionary dic, string value)
        {
            int i = 0, j = 0;

            foreach (Object v in dic.Values)
            {
                if (v.ToString() == value)
                {
                    break;
                }
                j++;
            }

            foreach (Object k in dic.Keys)
            {
                if (j == i)
                {
                    return k.ToString();
                }
                i++;
            }
            return null;
        }
        #endregion
    }
}
