/*
 * Maps lowercase theme keys to brush and image resource dictionaries. Switching a theme removes
 * every merged application dictionary whose Source matches any mapped dictionary. It then adds the
 * chosen theme's brush dictionary followed by its image dictionary and records the theme name.
 * Merged dictionaries from any other source are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Evtavo.ViPlex.Express.Views.Themes
{
  public static class ThemeManager
  {

    /// <summary>
    /// 当前皮肤的名称
    /// </summary>
    public static string SelectTheme = "Default";
    /// <summary>
    /// 输入皮肤名称，输出对应资源字典
    /// </summary>
    private static readonly Dictionary<string, ResourceDictionary> languageResourceMap =
      new Dictionary<string, ResourceDictionary>
      {
        ["Default".ToLower()] = new ResourceDictionary {Source = new Uri("pack://application:,,,/Evtavo.ViPlex.Express.Views;component/Themes/Default/Brushes.xaml") },
        ["DarkTheme".ToLower()] = new ResourceDictionary {Source = new Uri("pack://application:,,,/Evtavo.ViPlex.Express.Views;component/Themes/DarkTheme/Brushes.xaml") },

        ["Default_Image".ToLower()] = new ResourceDictionary { Source = new Uri("pack://application:,,,/Evtavo.ViPlex.Express.Views;component/Themes/Default/ImageBrushs.xaml") },
        ["DarkTheme_Image".ToLower()] = new ResourceDictionary { Source = new Uri("pack://application:,,,/Evtavo.ViPlex.Express.Views;component/Themes/DarkTheme/ImageBrushs.xaml") },
      };
    /// <summary>
    /// 切换皮肤，替换颜色和图片资源字典
    /// </summary>
    /// <param name="themeName"></param>
    public static void SwitchTheme(string themeName)
    {
      var curCount = Application.Current.Resources.MergedDictionaries.Count;

      // Walking backwards means each RemoveAt leaves the indices still to be visited unchanged.
      for (var i = curCount - 1; i >= 0; --i)
      {
        // Matches by Source URI, so dictionaries from either theme are removed.
        if (languageResourceMap.Any(a => a.Value.Source == Application.Current.Resources.MergedDictionaries[i].Source))
        {
          Application.Current.Resources.MergedDictionaries.RemoveAt(i);
        }
      }

      //皮肤颜色资源字典
      var resource = languageResourceMap[themeName.ToLower()];
      Application.Current.Resources.MergedDictionaries.Add(resource);

      // The key is the name plus "_Image", lowercased, so "DarkTheme" selects "darktheme_image".
      // An unmapped name throws KeyNotFoundException, and by then the old dictionaries have
      // already been removed.
      var resourceImage = languageResourceMap[(themeName + "_Image").ToLower()];
      Application.Current.Resources.MergedDictionaries.Add(resourceImage);

      // Stores the caller's original casing, not the lowercase key.
      SelectTheme = themeName;
    }
  }
}
