/*
 * Turns a ComboBox into an editable, filter-as-you-type picker that filters by rewriting the same
 * collection that ItemsSource is bound to. When one of its handlers first runs, the bound items
 * are copied into a private cache. After that, each key-up other than Up, Down or Escape clears
 * the bound list, refills it with copies of the cached items whose display text contains the typed
 * text, and opens the drop-down. When the drop-down closes, or when the selection changes while it
 * is closed, the handlers put cached items back into the bound list. They then reselect by
 * comparing display text, because filtered entries are copies and cannot be matched by reference.
 * A public flag is raised around every clear so that the SelectionChanged handler ignores the
 * change the clear causes, and the description-related properties are only stored here, never
 * read.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class NovaComboBox : ComboBox
    {
        public static readonly DependencyProperty IsSearchEnableProperty;
        public static readonly DependencyProperty DescWidthProp;
        public static readonly DependencyProperty DescProp;
        public static readonly DependencyProperty MajorVisbilityProp;
        public static readonly DependencyProperty DescForegroundProp;
        public static readonly DependencyProperty IsErrorProperty;
        static NovaComboBox()
        {
            IsSearchEnableProperty = DependencyProperty.Register(
                "IsSearchEnableProperty", 
                typeof(bool),
                typeof(NovaComboBox));
            // DescWidth defaults to Auto and MajorVisibility to Collapsed; Desc registers a change
            // callback that does nothing.
            DescWidthProp = DependencyProperty.Register("DescWidth", typeof(GridLength), typeof(NovaComboBox), new PropertyMetadata(GridLength.Auto));
            DescProp = DependencyProperty.Register("Desc", typeof(string), typeof(NovaComboBox), new FrameworkPropertyMetadata((s, e) =>
            {

            }));
            MajorVisbilityProp = DependencyProperty.Register("MajorVisibility", typeof(Visibility), typeof(NovaComboBox), new PropertyMetadata(Visibility.Collapsed));
            DescForegroundProp = DependencyProperty.Register("DescForeground", typeof(Brush), typeof(NovaComboBox));
            IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool), typeof(NovaComboBox));
            // Overrides the default style key so WPF looks up a style keyed to NovaComboBox
            // instead of reusing the ComboBox style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NovaComboBox), new FrameworkPropertyMetadata(typeof(NovaComboBox)));
        }
        /// <summary>
        /// 必填标志字段的显示状态
        /// </summary>
        public Visibility MajorVisibility
        {
            get { return (Visibility)GetValue(MajorVisbilityProp); }
            set
            {
                SetValue(MajorVisbilityProp, value);
            }
        }
        public Brush DescForeground
        {
            get => (Brush)GetValue(DescForegroundProp);
            set => SetValue(DescForegroundProp, value);
        }
        /// <summary>
        /// 描述信息
        /// </summary>
        public string Desc
        {
            get { return (string)GetValue(DescProp); }
            set
            {
                SetValue(DescProp, value);
            }
        }
        /// <summary>
        /// 描述列宽度
        /// </summary>
        public GridLength DescWidth
        {
            get
            {
                return (GridLength)GetValue(DescWidthProp);
            }
            set
            {
                SetValue(DescWidthProp, value);
            }
        }
        /// <summary>
        /// 是否启用搜索
        /// </summary>
        public bool IsSearchEnable
        {
            get
            {
                return (bool)GetValue(IsSearchEnableProperty);
            }
            set
            {
                // Enabling search makes the box editable and turns off built-in TextSearch prefix
                // matching, so typed text is used only as a filter. It then attaches the filtering
                // KeyUp handler and the SelectionChanged and DropDownClosed handlers that undo the
                // filter. Setting false only stores the value.
                if (value)
                {
                    IsTextSearchEnabled = false;
                    IsEditable = true;

                    this.KeyUp += (s, e) =>
                    {
                        //↑ ↓ Esc 不做相应处理  否则退出
                        if (e.Key != Key.Escape && e.Key != Key.Down)
                        {
                            if (e.Key != Key.Up)
                            {
                                NovaComboBox DataGridSingleSelectionComBox = s as NovaComboBox;
                                //第一次为了将全部数据加入联想筛选的源数据
                                if (this.ItemsSource != null && DataSoruce.Count == 0)
                                {
                                    foreach (var data in this.ItemsSource)
                                    {
                                        DataSoruce.Add(data);
                                    }

                                }
                                //筛选结果
                                ObservableCollection<object> Filterresult = new ObservableCollection<object>();
                                string propertname = DisplayMemberPath;
                                if (DataSoruce != null && DataSoruce.Count > 0)
                                {
                                    // The property list and the display property are read from the
                                    // first cached item's type and then used on every item.
                                    PropertyInfo[] Ps = DataSoruce[0].GetType().GetProperties();
                                    var p1 = DataSoruce[0].GetType().GetProperty(propertname);

                                    // Without DisplayMemberPath, ToString() is matched
                                    // case-sensitively. With it, the property's string is matched
                                    // case-insensitively and items whose value is null are
                                    // skipped; for example, typing "et" keeps "Beta" and "METAL".
                                    if (string.IsNullOrEmpty(propertname))
                                    {
                                        foreach (var data in DataSoruce)
                                        {
                                            if (data.ToString().Contains(Text))
                                            {
                                                // Each match is a new instance built with
                                                // Activator.CreateInstance, so the item type needs a
                                                // public parameterless constructor; only writable
                                                // properties are copied across.
                                                var newInstance = Activator.CreateInstance(data.GetType());
                                                foreach (PropertyInfo p in Ps)
                                                {
                                                    if (!p.CanWrite) continue;
                                                    p.SetValue(newInstance, p.GetValue(data));
                                                }
                                                Filterresult.Add(newInstance);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (var data in DataSoruce)
                                        {
                                            var propertyValue = p1.GetValue(data);
                                            if (propertyValue == null) continue;
                                            if (propertyValue.ToString().ToUpper().Contains(Text.ToUpper()))
                                            {
                                                var newInstance = Activator.CreateInstance(data.GetType());
                                                foreach (PropertyInfo p in Ps)
                                                {
                                                    if (!p.CanWrite) continue;
                                                    p.SetValue(newInstance, p.GetValue(data));
                                                }
                                                Filterresult.Add(newInstance);
                                            }
                                        }
                                    }

                                    // ItemsSource must come from a binding. Its resolved source
                                    // object and property name lead to the IList that gets cleared
                                    // and refilled, so the binding itself is never replaced.
                                    var bindingExpression = GetBindingExpression(ItemsSourceProperty);
                                    var PricUI = bindingExpression.ResolvedSource.GetType().GetProperty(bindingExpression.ResolvedSourcePropertyName);
                                    var PricUIValue = (IList)PricUI.GetValue(bindingExpression.ResolvedSource);

                                    //暂存当前输入值
                                    var tempComBoTxtValue = Text;
                                    //清空之前当前筛选下绑定列表源
                                    this.FlagSelectChangedDealed = true;
                                    // The flag is up only around Clear, so
                                    // NovaComboBox_SelectionChanged returns early for the
                                    // selection loss this clear causes.
                                    PricUIValue.Clear();
                                    this.FlagSelectChangedDealed = false;
                                    //清空之前如果comboBox有值 则会默认添加  所以要重现赋值
                                    if (!string.IsNullOrWhiteSpace(tempComBoTxtValue) && string.IsNullOrWhiteSpace(Text))
                                    {
                                        Text = tempComBoTxtValue;
                                        // The caret is moved to the end of the restored text so
                                        // the next keystroke appends instead of overwriting a
                                        // selection.
                                        var textBox = (TextBox)this.Template.FindName("PART_EditableTextBox", this);
                                        textBox.SelectionStart = textBox.Text.Length;
                                    }
                                    //有输入或有筛选结果时绑定筛选结果 否则显示全部数据
                                    foreach (var data in Filterresult.Count > 0 || !string.IsNullOrEmpty(Text) ? Filterresult : DataSoruce)
                                    {
                                        // When text has been typed, the filtered copies are shown
                                        // even if there are none, which leaves the list empty; the
                                        // full cache is used only when both the text and the
                                        // result are empty.
                                        PricUIValue.Add(data);
                                    }
                                    //如果按下了Enter且列表不为空 将列表第一项设为选中项
                                    if (e.Key == Key.Return)
                                    {
                                        if (PricUIValue.Count > 0)
                                        {
                                            // Enter selects the first filtered entry, which is a
                                            // copy rather than a cached original.
                                            DataGridSingleSelectionComBox.SetValue(SelectedItemProperty, PricUIValue[0]);
                                        }
                                    }
                                    //展开下拉
                                    IsDropDownOpen = true;
                                }

                            }
                        }
                    };
                    this.SelectionChanged += NovaComboBox_SelectionChanged;
                    //下拉盒子关闭后动作处理
                    this.DropDownClosed += OnDropDownClosed;
                }
                
                SetValue(IsSearchEnableProperty, value);
                
            }
        }
        public bool IsError
        {
            get
            {
                return (bool)GetValue(IsErrorProperty);
            }
            set
            {
                
                SetValue(IsErrorProperty, value);
            }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        private ObservableCollection<object> DataSoruce=new ObservableCollection<object>();
        /// <summary>
        /// 临时将selectionchange设置关闭
        /// </summary>
        public bool FlagSelectChangedDealed = false;

        /// <summary>
        /// Returns the display property's value, or the item itself when no property was found.
        /// Callers format the result with "{0}" and compare it case-insensitively, so "beta" equals
        /// "Beta".
        /// </summary>
        private static object GetDisplayValue(PropertyInfo p, object data)
        {
            return p != null ? p.GetValue(data) : data;
        }

        /// <summary>
        /// Restores the unfiltered list when the selection changes while the drop-down is closed,
        /// such as after Enter or a choice that closed the list. While the list is open, scrolling
        /// or arrow keys change the selection without reloading anything.
        /// </summary>
        private void NovaComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //原来在下拉菜单状下另外滚动鼠标或按键改变下拉框值 则装载的数据内容将不变 SelectionChanged处罢
            NovaComboBox comBox = sender as NovaComboBox;
            if (!comBox.IsDropDownOpen)
            {
                // Set while one of the handlers clears the bound list; reacting then would start a
                // second restore in the middle of the first.
                if (this.FlagSelectChangedDealed)
                {
                    return;
                }
                var DataGridSingleSelectionComBox = sender as NovaComboBox;
                //如果数据源不为空 且筛选源为空 则将原始数据源全部载入筛选源
                if (this.ItemsSource != null && DataSoruce.Count == 0)
                {
                    foreach (var data in this.ItemsSource)
                    {
                        DataSoruce.Add(data);
                    }

                }
                var bindingExpression = DataGridSingleSelectionComBox.GetBindingExpression(ItemsSourceProperty);
                var PricUI = bindingExpression.ResolvedSource.GetType().GetProperty(bindingExpression.ResolvedSourcePropertyName);
                var PricUIValue = (IList)PricUI.GetValue(bindingExpression.ResolvedSource);
                // Nothing cached means there is nothing to restore.
                if (DataSoruce == null || DataSoruce.Count == 0)
                {
                    return;
                }
                //当下拉框绑定的数据源大小与筛选源不同时装载筛选源数据大小不一致 重新装载筛选源进去 并选中所选下拉选项
                if (PricUIValue.Count != DataSoruce.Count)
                {
                    //筛选结果
                    ObservableCollection<object> Filterresult = new ObservableCollection<object>();
                    string propertname = DisplayMemberPath;
                    PropertyInfo[] Ps = DataSoruce[0].GetType().GetProperties();
                    var p1 = DataSoruce[0].GetType().GetProperty(propertname);

                    if (string.IsNullOrEmpty(propertname))
                    {
                        foreach (var data in DataSoruce)
                        {
                            if (data.ToString().Contains(Text))
                            {
                                var newInstance = Activator.CreateInstance(data.GetType());
                                foreach (var p in Ps)
                                {
                                    if (!p.CanWrite) continue;
                                    p.SetValue(newInstance, p.GetValue(data));
                                }
                                Filterresult.Add(newInstance);
                            }
                        }
                    }
                    else
                    {
                        foreach (var data in DataSoruce)
                        {
                            var propertyValue = p1.GetValue(data);
                            if (propertyValue == null) continue;
                            if (propertyValue.ToString().ToUpper().Contains(Text.ToUpper()))
                            {
                                var newInstance = Activator.CreateInstance(data.GetType());
                                foreach (var p in Ps)
                                {
                                    if (!p.CanWrite) continue;
                                    p.SetValue(newInstance, p.GetValue(data));
                                }
                                Filterresult.Add(newInstance);
                            }
                        }
                    }
                    //暂存选中值
                    var tempComBoValue = this.SelectedItem;
                    //暂存输入值
                    var tempComBoTxtValue = Text;
                    //先清空
                     this.FlagSelectChangedDealed = true;
                   
                    // A bound list whose count differs from the cache's means a filter is still
                    // applied. The selected item and text saved just above are kept because
                    // clearing can reset them.
                    PricUIValue.Clear();
                    this.FlagSelectChangedDealed = false;
                    //将当前赋值为源数据
                    for (var i = 0; i < DataSoruce.Count; i++)
                    {
                        // The cached originals are put back rather than copies, so the item
                        // selected below belongs to the full list.
                        var data = DataSoruce[i];
                        PricUIValue.Add(data);
                    }

                    //选中曾经选中项或输入项
                    foreach (var data in PricUIValue)
                    {
                        //如果combobox里有输入则选中输入匹配项
                        if (!string.IsNullOrWhiteSpace(tempComBoTxtValue))
                        {
                            // Typed text takes priority: the first item whose display text
                            // contains it, ignoring case, is selected. For example, with "Alpha"
                            // and "Beta" and text "b", "Beta" is chosen.
                            if (string.Format("{0}", GetDisplayValue(p1, data)).ToUpper().Contains(tempComBoTxtValue.ToUpper()))
                            {
                                // Assigning SelectedItem raises SelectionChanged again; that
                                // nested call sees equal counts and does not refill.
                                this.SelectedItem = data;
                                break;
                            }
                        }
                        else
                        {
                            if (tempComBoValue != null)
                            {
                                // Without typed text, the earlier selection, which may be a
                                // filtered copy, is found again by equal display text.
                                if (string.Compare(string.Format("{0}", GetDisplayValue(p1, data)), string.Format("{0}", GetDisplayValue(p1, tempComBoValue)), true) == 0)
                                {
                                    this.SelectedItem = data;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //选中输入文本框中文本
            var textBox = (TextBox)this.Template.FindName("PART_EditableTextBox", this);
            // If the editable text box ends up with selected text, focus moves to the next
            // element. A template lacking PART_EditableTextBox makes the comparison false, so
            // nothing happens.
            if (textBox?.SelectionLength > 0)
            {
                textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        
        }
        /// <summary>
        /// 下拉盒子关闭后动作处理
        /// </summary>
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            //处理选中项输入项丢失
            var comBox = sender as ComboBox;
            // Runs after the drop-down closes. It saves the current selection and typed text
            // before any clear can reset them, then works out which item to keep and puts cached
            // items back into the bound list.
            if (!comBox.IsDropDownOpen)
            {
                var tempSelectedValue = comBox.SelectedItem;
                var tempComBoxInput = comBox.Text;
                var bindingExpression = comBox.GetBindingExpression(ItemsSourceProperty);
                var PricUI = bindingExpression.ResolvedSource.GetType().GetProperty(bindingExpression.ResolvedSourcePropertyName);

                //首次将绑定数据源输入原始数据
                if (this.ItemsSource != null && DataSoruce.Count == 0)
                {
                    foreach (var data in this.ItemsSource)
                    {
                        DataSoruce.Add(data);
                    }
                }

                // Both an empty cache and an empty ItemsSource end the handler without change.
                if (DataSoruce != null && DataSoruce.Count > 0)
                {
                    //取选中项属性
                    var propertname = this.DisplayMemberPath;
                    var p1 = DataSoruce[0].GetType().GetProperty(propertname);

                    var PricUIValue = (IList)PricUI.GetValue(bindingExpression.ResolvedSource);
                    //当选项源数据与筛选源一致时 将选中输入项目还原输入和选中状态
                    if (DataSoruce.Count > 0 && PricUIValue.Count == DataSoruce.Count)
                    {
                        var textBox = (TextBox)this.Template.FindName("PART_EditableTextBox", this);
                        if (textBox?.SelectionLength > 0)
                        {
                            textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                        return;
                    }
                    else
                    {
                        //当前选中项与输入框维持选中状态
                        if (PricUIValue.Count != DataSoruce.Count)
                        {
                            // Looks through the filtered entries for the one to keep. The first
                            // comparison checks the selected item's display text; the second
                            // requires the whole typed text to match, ignoring case, so "beta"
                            // finds "Beta" but "bet" does not.
                            var flag = false;
                            for (var i = 0; i < PricUIValue.Count; i++)
                            {
                                var data = PricUIValue[i];
                                if (tempSelectedValue != null)
                                {
                                    if (string.Compare(string.Format("{0}", GetDisplayValue(p1, data)), string.Format("{0}", GetDisplayValue(p1, tempSelectedValue)), true) == 0)
                                    {
                                        tempSelectedValue = data;
                                        flag = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (string.Compare(string.Format("{0}", GetDisplayValue(p1, data)), string.Format("{0}", tempComBoxInput), true) == 0)
                                    {
                                        tempSelectedValue = data;
                                        flag = true;
                                        break;
                                    }
                                }
                            }

                            // If nothing matched, the first filtered entry is kept. If the
                            // filtered list is empty, the saved selection, which may be null,
                            // stays as it is.
                            if (!flag && PricUIValue.Count > 0)
                            {
                                tempSelectedValue = PricUIValue[0];
                            }
                        }

                        this.FlagSelectChangedDealed = true;
                        // Cleared with the flag raised, so SelectionChanged skips the resulting
                        // change.
                        PricUIValue.Clear();
                        this.FlagSelectChangedDealed = false;

                        //还原选项
                        for (var i = 0; i < DataSoruce.Count; i++)
                        {
                            var data = DataSoruce[i];

                            // Cached items go back in order, and the one whose display text equals
                            // that of the kept entry becomes the selection.
                            PricUIValue.Add(data);

                            if (tempSelectedValue != null)
                            {
                                if (string.Compare(string.Format("{0}", GetDisplayValue(p1, data)),string.Format("{0}", GetDisplayValue(p1, tempSelectedValue)), true) == 0)
                                {
                                    //设置选中状态以及输入框 赋值
                                    this.SelectedItem = data;
                                    break;
                                }
                            }
  
                        }
                        //选中输入文本框中文本
                        var textBox = (TextBox)this.Template.FindName("PART_EditableTextBox", this);
                        // Same focus step as in the unfiltered case, applied after the list has
                        // been restored.
                        if (textBox?.SelectionLength > 0)
                        {
                            textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                    }
                }
            }
        }
    }
}
