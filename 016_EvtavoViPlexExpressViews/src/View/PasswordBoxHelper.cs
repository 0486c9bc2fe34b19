/*
 * Attached properties that let a PasswordBox's password be bound and optionally filtered by
 * character set. Setting Attach to true hooks the box's PasswordChanged event. Typing then strips
 * disallowed characters and copies the password into the Password attached property. Going the
 * other way, a value written to Password is checked character by character and pushed into the
 * box. The private IsUpdating flag marks when the change came from the box, so the property
 * callback does not write the same value back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.View
{
  /// <summary>
  /// 便于在页面绑定PwdTextBox的密码值。
  /// !!!只限PwdTextBox使用
  /// </summary>
  public class PasswordBoxHelper
  {
    /// <summary>
    /// 数字 || 字符 || 字母
    /// </summary>
    static Regex regex = new Regex(@"^[a-zA-Z0-9\x21-\x7e]*$");
    /// <summary>
    /// 半角、字母、数字
    /// </summary>
    static Regex newRegex = new Regex(@"^[A-Za-z0-9~!@#$%^&*_\-+=]*$");
    /// <summary>
    /// The bindable copy of the password; its change callback validates the value and writes it
    /// into the box.
    /// </summary>
    public static readonly DependencyProperty PasswordProperty =
        DependencyProperty.RegisterAttached(
            "Password",
            typeof(string),
            typeof(PasswordBoxHelper),
            new PropertyMetadata(OnPasswordPropertyChanged));

    /// <summary>
    /// Defaults to false; only a PasswordBox is affected, other objects are ignored.
    /// </summary>
    public static readonly DependencyProperty AttachProperty =
        DependencyProperty.RegisterAttached(
            "Attach",
            typeof(bool),
            typeof(PasswordBoxHelper),
            new PropertyMetadata(false, AttachPropertyChanged));

    /// <summary>
    /// Set only for the duration of PasswordChanged, so OnPasswordPropertyChanged can tell a
    /// box-originated change from an external one.
    /// </summary>
    private static readonly DependencyProperty IsUpdatingProperty =
        DependencyProperty.RegisterAttached("IsUpdating", typeof(bool), typeof(PasswordBoxHelper));

    /// <summary>
    /// 过滤输入类型
    /// </summary>
    public static readonly DependencyProperty FilterTypeProperty =
    DependencyProperty.RegisterAttached("FilterType", typeof(int), typeof(PasswordBoxHelper), new PropertyMetadata(1, FilterTypePropertyChanged));

    public static void SetAttach(DependencyObject dp, bool value)
    {
      dp.SetValue(AttachProperty, value);
    }

    public static bool GetAttach(DependencyObject dp)
    {
      return (bool)dp.GetValue(AttachProperty);
    }

    public static string GetPassword(DependencyObject dp)
    {
      return (string)dp.GetValue(PasswordProperty);
    }

    public static void SetPassword(DependencyObject dp, string value)
    {
      dp.SetValue(PasswordProperty, value);
    }

    private static bool GetIsUpdating(DependencyObject dp)
    {
      return (bool)dp.GetValue(IsUpdatingProperty);
    }

    private static void SetIsUpdating(DependencyObject dp, bool value)
    {
      dp.SetValue(IsUpdatingProperty, value);
    }

    /// <summary>
    /// FilterType defaults to 1. Value 1 allows letters, digits and printable ASCII without space,
    /// and 2 allows letters, digits and the listed symbols. Any other value disables filtering.
    /// </summary>
    private static int GetFilterType(DependencyObject dp)
    {
      return (int)dp.GetValue(FilterTypeProperty);
    }

    public static void SetFilterType(DependencyObject dp, int value)
    {
      dp.SetValue(FilterTypeProperty, value);
    }

    /// <summary>Callback for when the password changes on the DependancyProperty.<summary>
    ///
    /// <remarks>
    /// When the DependancyProperty is initialized or modified, set the value of the PasswordBox.
    /// </remarks>
    ///
    /// <param name="sender">The DependancyObject changing.</param>
    /// <param name="e">The DependancyPropertyChangedArguments.</param>
    private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      // The cast assumes a PasswordBox, since the filter type is read from it straight away.
      PasswordBox passwordBox = sender as PasswordBox;
      // 过滤输入类型
      switch (GetFilterType(passwordBox))
      {
        //数字 || 字符 || 字母
        case 1:
          if (e.NewValue != null)
          {
            foreach (char c in e.NewValue.ToString().ToList())
            {
              // One rejected character rejects the whole new value: the box is reset to the old
              // value and the property keeps the new one.
              if (!regex.IsMatch(c.ToString()))
              {
                passwordBox.Password = (string)e.OldValue;
                return;
              }
            }
          }
          // When the change came from the box itself, the box already holds this value, so writing
          // it again is skipped.
          if (!GetIsUpdating(passwordBox))
          {
            passwordBox.Password = (string)e.NewValue;
          }
          break;
        //半角、字母、数字
        case 2:
          if (e.NewValue != null)
          {
            foreach (char c in e.NewValue.ToString().ToList())
            {
              if (!newRegex.IsMatch(c.ToString()))
              {
                passwordBox.Password = (string)e.OldValue;
                return;
              }
            }
          }
          if (!GetIsUpdating(passwordBox))
          {
            passwordBox.Password = (string)e.NewValue;
          }
          break;
        // Unknown filter types pass the value through unchecked.
        default:
          if (!GetIsUpdating(passwordBox))
          {
            passwordBox.Password = (string)e.NewValue;
          }
          break;
      }
    }

    /// <summary>
    /// Callback for when the attach property is changed on the DependancyObject.
    /// </summary>
    ///
    /// <remarks>
    /// Attachs or detaches the password changed event.
    /// </remarks>
    ///
    /// <param name="sender">The DependancyObject changing.</param>
    /// <param name="e">The DependancyPropertyChangedArguments.</param>
    private static void AttachPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      PasswordBox passwordBox = sender as PasswordBox;

      if (passwordBox == null)
      {
        return;
      }

      // Removing the handler for the old true value before adding it for the new one keeps at most
      // one subscription per box.
      if ((bool)e.OldValue)
      {
        passwordBox.PasswordChanged -= PasswordChanged;
      }

      if ((bool)e.NewValue)
      {
        passwordBox.PasswordChanged += PasswordChanged;
      }
    }
    /// <summary>
    /// 过滤输入类型
    /// </summary>
    private static void FilterTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var passwordBox = d as PasswordBox;
      SetFilterType(passwordBox, (int)e.NewValue);
    }

    /// <summary>Callback for when the password changes on the PasswordBox.<summary>
    ///
    /// <remarks>
    /// When the PasswordBox password is changed, set the IsUpdating flag so we don't re-enter.
    /// </remarks>
    ///
    /// <param name="sender">The DependancyObject.</param>
    /// <param name="e">The RoutedEventArgs.</param>
    private static void PasswordChanged(object sender, RoutedEventArgs e)
    {
      PasswordBox passwordBox = sender as PasswordBox;
      SetIsUpdating(passwordBox, true);
      // The characters are copied first so the loop walks a stable list while the box's password
      // is being rewritten.
      List<char> pwdStr = passwordBox.Password.ToList();
      switch (GetFilterType(passwordBox))
      {
        case 1:
          foreach (char c in pwdStr)
          {
            if (!regex.IsMatch(c.ToString()))
            {
              // Replace removes every occurrence of the rejected character, so with filter 1 "a b"
              // becomes "ab".
              passwordBox.Password = passwordBox.Password.Replace(c.ToString(), string.Empty);
            }
          }
          break;
        case 2:
          foreach (char c in pwdStr)
          {
            if (!newRegex.IsMatch(c.ToString()))
            {
              passwordBox.Password = passwordBox.Password.Replace(c.ToString(), string.Empty);
            }
          }
          break;
        default:
          break;
      }

      // Publishes the filtered password to the bindable property while IsUpdating is still true.
      SetPassword(passwordBox, passwordBox.Password);
      SetIsUpdating(passwordBox, false);
    }
  }
}
