/*
 * Holds three selection models, nested in CommonDate: seven weekday flags, thirty-one day-of-month
 * flags and twelve month flags. Each model subscribes to its own PropertyChanged in its
 * constructor. Each time a flag change is raised, it checks whether any flag in that set is still
 * true, and if none is, it sets the changed flag back to true. Once a set has a checked flag,
 * unchecking the last one is therefore undone, though a new instance starts with every flag false.
 * The weekday model adds a rule: when all seven days are checked and the CompleteCron
 * bright-config setting is false, it invokes IsSelectedAllAction and then clears every day except
 * Sunday. These rules run inside change notifications, so a flag written by a handler re-enters
 * that same handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Markup;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.BLL.Screen.Common
{
    /// <summary>
    /// 关于日期
    /// </summary>
    public class CommonDate : ViewModel.ViewModelBase
    {
        /// <summary>
        /// Seven independent weekday flags, all false when constructed. Its handler keeps at least
        /// one day checked after the first check, and can collapse a full week down to Sunday
        /// alone. A caller that wants to react to that collapse assigns IsSelectedAllAction before
        /// the seventh day gets checked.
        /// </summary>
        public class WeekSelect : ViewModel.ViewModelBase
        {
            /// <summary>
            /// 全选时的特殊处理
            /// </summary>
            public Action IsSelectedAllAction;
            
            /// <summary>
            /// 周日
            /// </summary>
            private bool _isCheckedSun;
            /// <summary>
            /// 周一
            /// </summary>
            private bool _isCheckedMon;
            /// <summary>
            /// 周二
            /// </summary>
            private bool _isCheckedTue;
            /// <summary>
            /// 周三
            /// </summary>
            private bool _isCheckedWed;
            /// <summary>
            /// 周四
            /// </summary>
            private bool _isCheckedThu;
            /// <summary>
            /// 周五
            /// </summary>
            private bool _isCheckedFri;
            /// <summary>
            /// 周六
            /// </summary>
            private bool _isCheckedSat;
            /// <summary>
            /// 构造
            /// </summary>
            public WeekSelect()
            {
                // Subscribing to its own PropertyChanged is what ties the rules to the setters:
                // every change raised through SetProperty below reaches WeekSelect_PropertyChanged
                // with the changed property's name.
                PropertyChanged += WeekSelect_PropertyChanged;
            }
            /// <summary>
            /// 周日
            /// </summary>
            public bool IsCheckedSun
            {
                // IsExitSelect and IsAllSelect read every day through these getters, which return
                // the backing fields directly, so they see each value as soon as SetProperty has
                // stored it.
                get { return _isCheckedSun; }
                // Sunday is the one day IsAllSelect does not clear, so after a full-week collapse
                // it is the single checked day.
                set { SetProperty(ref _isCheckedSun, value); }
            }
            /// <summary>
            /// 周一
            /// </summary>
            public bool IsCheckedMon
            {
                get { return _isCheckedMon; }
                // Monday is cleared by a full-week collapse; that clear re-enters the handler
                // while Sunday is still true, so it is not restored.
                set { SetProperty(ref _isCheckedMon, value); }
            }
            /// <summary>
            /// 周二
            /// </summary>
            public bool IsCheckedTue
            {
                get { return _isCheckedTue; }
                // Writes go through SetProperty so the handler can react, and the handler may
                // write this property again within the same change.
                set { SetProperty(ref _isCheckedTue, value); }
            }
            /// <summary>
            /// 周三
            /// </summary>
            public bool IsCheckedWed
            {
                get { return _isCheckedWed; }
                // Wednesday is the first flag the collapse clears, because the chained assignment
                // in IsAllSelect runs from right to left.
                set { SetProperty(ref _isCheckedWed, value); }
            }
            /// <summary>
            /// 周四
            /// </summary>
            public bool IsCheckedThu
            {
                get { return _isCheckedThu; }
                // Like every weekday setter, this can be re-entered from the handler: back to true
                // by the restore rule, or to false by the collapse.
                set { SetProperty(ref _isCheckedThu, value); }
            }
            /// <summary>
            /// 周五
            /// </summary>
            public bool IsCheckedFri
            {
                get { return _isCheckedFri; }
                // Friday is the last flag the collapse clears. By then the other five weekdays are
                // false and only Sunday keeps the set non-empty.
                set { SetProperty(ref _isCheckedFri, value); }
            }
            /// <summary>
            /// 周六
            /// </summary>
            public bool IsCheckedSat
            {
                get { return _isCheckedSat; }
                // Saturday takes part in both rules in the same way as the other days Monday to
                // Friday.
                set { SetProperty(ref _isCheckedSat, value); }
            }
            /// <summary>
            /// 属性已经更改
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void WeekSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Every case runs the same two steps for the day that changed. First it restores
                // that day if the change left no day checked, then it tests for a full week.
                // Changes raised for any other property name match no case and are ignored.
                switch (e.PropertyName)
                {
                    // Example: only Wednesday is checked and it is unchecked. IsExitSelect finds
                    // all seven false, so Wednesday is set back to true; the nested pass finds a
                    // day checked and runs IsAllSelect with one day checked, which does nothing.
                    case nameof(IsCheckedWed):
                        // The restore comes before IsAllSelect so the full-week test sees the
                        // corrected flags rather than an empty week.
                        if (!IsExitSelect())
                        {
                            // Setting true from inside the handler raises the change again. The
                            // nested pass sees a checked day, skips the restore, and returns after
                            // its own IsAllSelect call.
                            IsCheckedWed = true;
                        }

                        // Called on unchecks as well as checks. With any day false it returns at
                        // once, so the call is harmless when the week cannot be full.
                        IsAllSelect();
                        break;
                    // Tuesday follows the same restore-then-test order as the other cases.
                    case nameof(IsCheckedTue):
                        // Returns false only when all seven flags are false, which can happen here
                        // only when Tuesday itself was just unchecked.
                        if (!IsExitSelect())
                        {
                            IsCheckedTue = true;
                        }
                        // If checking Tuesday completed the week, this call collapses it to
                        // Sunday, re-entering this handler six times while it runs.
                        IsAllSelect();
                        break;
                    // When the collapse clears Friday, this case runs with Friday false while
                    // Sunday is true. The restore is skipped and IsAllSelect sees an incomplete
                    // week.
                    case nameof(IsCheckedFri):
                        if (!IsExitSelect())
                        {
                            IsCheckedFri = true;
                        }
                        // Reached after the restore so that the test sees Friday's final value.
                        IsAllSelect();
                        break;
                    // Thursday behaves like the other five days cleared by a collapse: unchecking
                    // it only sticks while another day is checked.
                    case nameof(IsCheckedThu):
                        if (!IsExitSelect())
                        {
                            IsCheckedThu = true;
                        }

                        // With Thursday just unchecked, the week cannot be full and this call does
                        // nothing.
                        IsAllSelect();
                        break;
                    // Example: Sunday to Friday are checked and Saturday is checked. The restore
                    // is skipped, and IsAllSelect sees seven true; with CompleteCron false it
                    // invokes IsSelectedAllAction and then clears six days, leaving only Sunday.
                    case nameof(IsCheckedSat):
                        if (!IsExitSelect())
                        {
                            IsCheckedSat = true;
                        }

                        // The collapse triggered here finishes, with all nested handler passes,
                        // before this case breaks.
                        IsAllSelect();
                        break;
                    // Monday, like every day, can be the one restored when it was the only checked
                    // day and the user unchecks it.
                    case nameof(IsCheckedMon):
                        if (!IsExitSelect())
                        {
                            IsCheckedMon = true;
                        }

                        // The full-week test runs for every day in turn, so whichever day
                        // completes the week triggers the same collapse.
                        IsAllSelect();
                        break;
                    // Unchecking Sunday is allowed while another day is checked. Unchecking it
                    // when it is the only checked day restores it, which includes the state right
                    // after a collapse.
                    case nameof(IsCheckedSun):
                        if (!IsExitSelect())
                        {
                            IsCheckedSun = true;
                        }

                        // Checking Sunday last can also complete the week, and the collapse then
                        // keeps Sunday checked.
                        IsAllSelect();
                        break;
                }
            }
            /// <summary>
            /// 已经存在选中项
            /// </summary>
            /// <returns></returns>
            private bool IsExitSelect()
            {
                // True when at least one of the seven flags is set. The OR short-circuits at the
                // first true flag, so its result does not depend on the order of the terms.
                return IsCheckedFri || IsCheckedMon || IsCheckedSat || IsCheckedSun || IsCheckedThu || IsCheckedTue ||
                       IsCheckedWed;
            }
            /// <summary>
            /// 判断是否全选
            /// </summary>
            private void IsAllSelect()
            {
                // The full-week rule applies only when CompleteCron in the bright config is false;
                // when it is true, all seven days stay checked. The config is read through
                // ConfigFileManager on each call, so each day change sees its current value.
                if (IsCheckedFri &&
                    IsCheckedMon &&
                    IsCheckedSat &&
                    IsCheckedSun &&
                    IsCheckedThu &&
                    IsCheckedTue &&
                    IsCheckedWed &&
                    !ConfigFileManager.SupportedFunctionConfig.ConfigInfo.BrightConfig.CompleteCron)
                {
                    // Invoked while all seven flags are still true, so a subscriber sees the full
                    // week before it is cleared. With no action assigned, the collapse still
                    // happens.
                    IsSelectedAllAction?.Invoke();

                    // The chained assignment clears Wednesday, Tuesday, Thursday, Saturday, Monday
                    // and then Friday, each change re-entering the handler. Sunday stays true
                    // throughout, so no cleared day is restored and no nested IsAllSelect finds a
                    // full week. If Sunday were cleared as well, the last clear would leave the
                    // week empty and the restore rule would check that day again.
                    IsCheckedFri = IsCheckedMon = IsCheckedSat = IsCheckedThu = IsCheckedTue = IsCheckedWed
                        = false;
                }
            }
        }
        /// <summary>
        /// 日期
        /// </summary>
        public class MonthSelect : ViewModel.ViewModelBase
        {
            /// <summary>
            /// 1号
            /// </summary>
            private bool _isNo1Selected;
            /// <summary>
            /// 2号
            /// </summary>
            private bool _isNo2Selected;
            /// <summary>
            /// 3号
            /// </summary>
            private bool _isNo3Selected;
            /// <summary>
            /// 4号
            /// </summary>
            private bool _isNo4Selected;
            /// <summary>
            /// 5号
            /// </summary>
            private bool _isNo5Selected;
            /// <summary>
            /// 6号
            /// </summary>
            private bool _isNo6Selected;
            /// <summary>
            /// 7号
            /// </summary>
            private bool _isNo7Selected;
            /// <summary>
            /// 8号
            /// </summary>
            private bool _isNo8Selected;
            /// <summary>
            /// 9号
            /// </summary>
            private bool _isNo9Selected;
            /// <summary>
            /// 10号
            /// </summary>
            private bool _isNo10Selected;
            /// <summary>
            /// 11号
            /// </summary>
            private bool _isNo11Selected;
            /// <summary>
            /// 12号
            /// </summary>
            private bool _isNo12Selected;
            /// <summary>
            /// 13号
            /// </summary>
            private bool _isNo13Selected;
            /// <summary>
            /// 14号
            /// </summary>
            private bool _isNo14Selected;
            /// <summary>
            /// 15号
            /// </summary>
            private bool _isNo15Selected;
            /// <summary>
            /// 16号
            /// </summary>
            private bool _isNo16Selected;
            /// <summary>
            /// 17号
            /// </summary>
            private bool _isNo17Selected;
            /// <summary>
            /// 18号
            /// </summary>
            private bool _isNo18Selected;
            /// <summary>
            /// 19号
            /// </summary>
            private bool _isNo19Selected;
            /// <summary>
            /// 20号
            /// </summary>
            private bool _isNo20Selected;
            /// <summary>
            /// 21号
            /// </summary>
            private bool _isNo21Selected;
            /// <summary>
            /// 22号
            /// </summary>
            private bool _isNo22Selected;
            /// <summary>
            /// 23号
            /// </summary>
            private bool _isNo23Selected;
            /// <summary>
            /// 24号
            /// </summary>
            private bool _isNo24Selected;
            /// <summary>
            /// 25号
            /// </summary>
            private bool _isNo25Selected;
            /// <summary>
            /// 26号
            /// </summary>
            private bool _isNo26Selected;
            /// <summary>
            /// 27号
            /// </summary>
            private bool _isNo27Selected;
            /// <summary>
            /// 28号
            /// </summary>
            private bool _isNo28Selected;
            /// <summary>
            /// 29号
            /// </summary>
            private bool _isNo29Selected;
            /// <summary>
            /// 30号
            /// </summary>
            private bool _isNo30Selected;
            /// <summary>
            /// 31号
            /// </summary>
            private bool _isNo31Selected;
            /// <summary>
            /// 构造
            /// </summary>
            public MonthSelect()
            {
                // Hooks this object's own change notifications so that its single rule, keeping at
                // least one day checked, runs after each day setter. Unlike WeekSelect, it has no
                // full-selection rule.
                PropertyChanged += MonthSelect_PropertyChanged;
            }
            /// <summary>
            /// 1号
            /// </summary>
            public bool IsNo1Selected
            {
                // Getters return the backing fields directly, and IsExitSelect reads all 31 days
                // through them.
                get { return _isNo1Selected; }
                // Every day starts false, like any bool field, so a new MonthSelect has no day
                // checked until a caller sets one. The keep-one rule acts only on a change that
                // leaves all 31 false.
                set { SetProperty(ref _isNo1Selected, value); }
            }
            /// <summary>
            /// 2号
            /// </summary>
            public bool IsNo2Selected
            {
                get { return _isNo2Selected; }
                // Each day setter goes through SetProperty so that MonthSelect_PropertyChanged can
                // restore the day if it was the last one checked.
                set { SetProperty(ref _isNo2Selected, value); }
            }
            /// <summary>
            /// 3号
            /// </summary>
            public bool IsNo3Selected
            {
                get { return _isNo3Selected; }
                set { SetProperty(ref _isNo3Selected, value); }
            }
            /// <summary>
            /// 4号
            /// </summary>
            public bool IsNo4Selected
            {
                get { return _isNo4Selected; }
                set { SetProperty(ref _isNo4Selected, value); }
            }
            /// <summary>
            /// 5号
            /// </summary>
            public bool IsNo5Selected
            {
                get { return _isNo5Selected; }
                set { SetProperty(ref _isNo5Selected, value); }
            }
            /// <summary>
            /// 6号
            /// </summary>
            public bool IsNo6Selected
            {
                get { return _isNo6Selected; }
                set { SetProperty(ref _isNo6Selected, value); }
            }
            /// <summary>
            /// 7号
            /// </summary>
            public bool IsNo7Selected
            {
                get { return _isNo7Selected; }
                set { SetProperty(ref _isNo7Selected, value); }
            }
            /// <summary>
            /// 8号
            /// </summary>
            public bool IsNo8Selected
            {
                get { return _isNo8Selected; }
                // Days 1 to 31 all share the same rule; no day is treated differently from the
                // others.
                set { SetProperty(ref _isNo8Selected, value); }
            }
            /// <summary>
            /// 9号
            /// </summary>
            public bool IsNo9Selected
            {
                get { return _isNo9Selected; }
                set { SetProperty(ref _isNo9Selected, value); }
            }
            /// <summary>
            /// 10号
            /// </summary>
            public bool IsNo10Selected
            {
                get { return _isNo10Selected; }
                set { SetProperty(ref _isNo10Selected, value); }
            }
            /// <summary>
            /// 11号
            /// </summary>
            public bool IsNo11Selected
            {
                get { return _isNo11Selected; }
                set { SetProperty(ref _isNo11Selected, value); }
            }
            /// <summary>
            /// 12号
            /// </summary>
            public bool IsNo12Selected
            {
                get { return _isNo12Selected; }
                set { SetProperty(ref _isNo12Selected, value); }
            }
            /// <summary>
            /// 13号
            /// </summary>
            public bool IsNo13Selected
            {
                get { return _isNo13Selected; }
                set { SetProperty(ref _isNo13Selected, value); }
            }
            /// <summary>
            /// 14号
            /// </summary>
            public bool IsNo14Selected
            {
                get { return _isNo14Selected; }
                set { SetProperty(ref _isNo14Selected, value); }
            }
            /// <summary>
            /// 15号
            /// </summary>
            public bool IsNo15Selected
            {
                get { return _isNo15Selected; }
                // Any combination of days, up to all 31 together, is allowed, because only the
                // empty set is rejected.
                set { SetProperty(ref _isNo15Selected, value); }
            }
            /// <summary>
            /// 16号
            /// </summary>
            public bool IsNo16Selected
            {
                get { return _isNo16Selected; }
                set { SetProperty(ref _isNo16Selected, value); }
            }
            /// <summary>
            /// 17号
            /// </summary>
            public bool IsNo17Selected
            {
                get { return _isNo17Selected; }
                set { SetProperty(ref _isNo17Selected, value); }
            }
            /// <summary>
            /// 18号
            /// </summary>
            public bool IsNo18Selected
            {
                get { return _isNo18Selected; }
                set { SetProperty(ref _isNo18Selected, value); }
            }
            /// <summary>
            /// 19号
            /// </summary>
            public bool IsNo19Selected
            {
                get { return _isNo19Selected; }
                set { SetProperty(ref _isNo19Selected, value); }
            }
            /// <summary>
            /// 20号
            /// </summary>
            public bool IsNo20Selected
            {
                get { return _isNo20Selected; }
                set { SetProperty(ref _isNo20Selected, value); }
            }
            /// <summary>
            /// 21号
            /// </summary>
            public bool IsNo21Selected
            {
                get { return _isNo21Selected; }
                set { SetProperty(ref _isNo21Selected, value); }
            }
            /// <summary>
            /// 22号
            /// </summary>
            public bool IsNo22Selected
            {
                get { return _isNo22Selected; }
                set { SetProperty(ref _isNo22Selected, value); }
            }
            /// <summary>
            /// 23号
            /// </summary>
            public bool IsNo23Selected
            {
                get { return _isNo23Selected; }
                set { SetProperty(ref _isNo23Selected, value); }
            }
            /// <summary>
            /// 24号
            /// </summary>
            public bool IsNo24Selected
            {
                get { return _isNo24Selected; }
                set { SetProperty(ref _isNo24Selected, value); }
            }
            /// <summary>
            /// 25号
            /// </summary>
            public bool IsNo25Selected
            {
                get { return _isNo25Selected; }
                set { SetProperty(ref _isNo25Selected, value); }
            }
            /// <summary>
            /// 26号
            /// </summary>
            public bool IsNo26Selected
            {
                get { return _isNo26Selected; }
                set { SetProperty(ref _isNo26Selected, value); }
            }
            /// <summary>
            /// 27号
            /// </summary>
            public bool IsNo27Selected
            {
                get { return _isNo27Selected; }
                set { SetProperty(ref _isNo27Selected, value); }
            }
            /// <summary>
            /// 28号
            /// </summary>
            public bool IsNo28Selected
            {
                get { return _isNo28Selected; }
                set { SetProperty(ref _isNo28Selected, value); }
            }
            /// <summary>
            /// 29号
            /// </summary>
            public bool IsNo29Selected
            {
                get { return _isNo29Selected; }
                set { SetProperty(ref _isNo29Selected, value); }
            }
            /// <summary>
            /// 30号
            /// </summary>
            public bool IsNo30Selected
            {
                get { return _isNo30Selected; }
                set { SetProperty(ref _isNo30Selected, value); }
            }
            /// <summary>
            /// 31号
            /// </summary>
            public bool IsNo31Selected
            {
                get { return _isNo31Selected; }
                // All 31 flags are independent booleans; nothing in this class links them to the
                // length of a particular month.
                set { SetProperty(ref _isNo31Selected, value); }
            }

            /// <summary>
            /// Each case breaks early when some day is still checked, and otherwise sets the
            /// changed day back to true. No case clears a flag or invokes a callback.
            /// </summary>
            void MonthSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                switch (e.PropertyName)
                {
                    // Example: days 1 and 15 are checked and day 1 is unchecked. IsExitSelect sees
                    // day 15, so the case breaks and day 1 stays false; if day 15 is then
                    // unchecked, all 31 are false and day 15 is set back to true.
                    case nameof(IsNo1Selected):
                        // The test runs after the new value has been stored, so it sees the flags
                        // as they are after this change.
                        if (IsExitSelect())
                        {
                            break;
                        }
                        // The restoring set raises the change again. The nested pass finds day 1
                        // checked and breaks, so the recursion stops after one level.
                        IsNo1Selected = true;
                        break;
                    case nameof(IsNo2Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo2Selected = true;
                        break;
                    case nameof(IsNo3Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo3Selected = true;
                        break;
                    case nameof(IsNo4Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo4Selected = true;
                        break;
                    case nameof(IsNo5Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo5Selected = true;
                        break;
                    case nameof(IsNo6Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo6Selected = true;
                        break;
                    case nameof(IsNo7Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo7Selected = true;
                        break;
                    case nameof(IsNo8Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo8Selected = true;
                        break;
                    case nameof(IsNo9Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo9Selected = true;
                        break;
                    case nameof(IsNo10Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo10Selected = true;
                        break;
                    case nameof(IsNo11Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo11Selected = true;
                        break;
                    case nameof(IsNo12Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo12Selected = true;
                        break;
                    // Days 13 and 14 follow the same break-early pattern as the other days.
                    case nameof(IsNo13Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }

                        // Reached only when day 13 was just unchecked and was the last checked
                        // day.
                        IsNo13Selected = true;
                        break;
                    case nameof(IsNo14Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }

                        IsNo14Selected = true;
                        break;
                    case nameof(IsNo15Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo15Selected = true;
                        break;
                    case nameof(IsNo16Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo16Selected = true;
                        break;
                    case nameof(IsNo17Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo17Selected = true;
                        break;
                    case nameof(IsNo18Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo18Selected = true;
                        break;
                    case nameof(IsNo19Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo19Selected = true;
                        break;
                    case nameof(IsNo20Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo20Selected = true;
                        break;
                    case nameof(IsNo21Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo21Selected = true;
                        break;
                    case nameof(IsNo22Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo22Selected = true;
                        break;
                    case nameof(IsNo23Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo23Selected = true;
                        break;
                    case nameof(IsNo24Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo24Selected = true;
                        break;
                    case nameof(IsNo25Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo25Selected = true;
                        break;
                    case nameof(IsNo26Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo26Selected = true;
                        break;
                    case nameof(IsNo27Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo27Selected = true;
                        break;
                    case nameof(IsNo28Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo28Selected = true;
                        break;
                    case nameof(IsNo29Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo29Selected = true;
                        break;
                    case nameof(IsNo30Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNo30Selected = true;
                        break;
                    // Day 31 is restored under the same condition as every other day.
                    case nameof(IsNo31Selected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        // After this set, IsExitSelect is true again, so the nested handler pass
                        // breaks at once.
                        IsNo31Selected = true;
                        break;
                }
            }
            /// <summary>
            /// 已经存在选中项
            /// </summary>
            /// <returns></returns>
            private bool IsExitSelect()
            {
                // A short-circuit OR across all 31 flags that stops at the first checked day. It
                // is false only when none of the 31 days is checked.
                return IsNo1Selected || IsNo2Selected || IsNo3Selected || IsNo4Selected || IsNo5Selected ||
                       IsNo6Selected || IsNo7Selected || IsNo8Selected || IsNo9Selected || IsNo10Selected ||
                       IsNo11Selected ||
                       IsNo12Selected || IsNo13Selected || IsNo14Selected || IsNo15Selected || IsNo16Selected ||
                       IsNo17Selected || IsNo18Selected || IsNo19Selected || IsNo20Selected ||
                       IsNo21Selected ||
                       IsNo22Selected || IsNo23Selected || IsNo24Selected || IsNo25Selected || IsNo26Selected ||
                       IsNo27Selected || IsNo28Selected || IsNo29Selected || IsNo30Selected || IsNo31Selected;
            }
        }
        /// <summary>
        /// 年份
        /// </summary>
        public class YearSelect : ViewModel.ViewModelBase
        {
            /// <summary>
            /// 1
            /// </summary>
            private bool _isJanSelected;
            /// <summary>
            /// 2
            /// </summary>
            private bool _isFebSelected;
            /// <summary>
            /// 3
            /// </summary>
            private bool _isMarSelected;
            /// <summary>
            /// 4
            /// </summary>
            private bool _isAprSelected;
            /// <summary>
            /// 5
            /// </summary>
            private bool _isMaySelected;
            /// <summary>
            /// 6
            /// </summary>
            private bool _isJunSelected;
            /// <summary>
            /// 7
            /// </summary>
            private bool _isJulSelected;
            /// <summary>
            /// 8
            /// </summary>
            private bool _isAugSelected;
            /// <summary>
            /// 9
            /// </summary>
            private bool _isSepSelected;
            /// <summary>
            /// 10
            /// </summary>
            private bool _isOctSelected;
            /// <summary>
            /// 11
            /// </summary>
            private bool _isNovSelected;
            /// <summary>
            /// 12
            /// </summary>
            private bool _isDecSelected;
            /// <summary>
            /// 构造
            /// </summary>
            public YearSelect()
            {
                // Like MonthSelect, this model subscribes to its own changes so that the twelve
                // month flags cannot be emptied once one is checked. There is no full-selection
                // rule here.
                PropertyChanged += YearSelect_PropertyChanged;
            }
            /// <summary>
            /// 1
            /// </summary>
            public bool IsJanSelected
            {
                // The getter returns the field directly, and IsExitSelect reads all twelve months
                // through these getters.
                get { return _isJanSelected; }
                // All twelve months start false, so the keep-one rule first matters only after a
                // caller has checked a month.
                set { SetProperty(ref _isJanSelected, value); }
            }
            /// <summary>
            /// 2
            /// </summary>
            public bool IsFebSelected
            {
                get { return _isFebSelected; }
                set { SetProperty(ref _isFebSelected, value); }
            }
            /// <summary>
            /// 3
            /// </summary>
            public bool IsMarSelected
            {
                get { return _isMarSelected; }
                set { SetProperty(ref _isMarSelected, value); }
            }
            /// <summary>
            /// 4
            /// </summary>
            public bool IsAprSelected
            {
                get { return _isAprSelected; }
                set { SetProperty(ref _isAprSelected, value); }
            }
            /// <summary>
            /// 5
            /// </summary>
            public bool IsMaySelected
            {
                get { return _isMaySelected; }
                set { SetProperty(ref _isMaySelected, value); }
            }
            /// <summary>
            /// 6
            /// </summary>
            public bool IsJunSelected
            {
                get { return _isJunSelected; }
                set { SetProperty(ref _isJunSelected, value); }
            }
            /// <summary>
            /// 7
            /// </summary>
            public bool IsJulSelected
            {
                get { return _isJulSelected; }
                set { SetProperty(ref _isJulSelected, value); }
            }
            /// <summary>
            /// 8
            /// </summary>
            public bool IsAugSelected
            {
                get { return _isAugSelected; }
                // Any subset of the twelve months, including all of them, is allowed; only a
                // change that leaves none checked is reversed.
                set { SetProperty(ref _isAugSelected, value); }
            }
            /// <summary>
            /// 9
            /// </summary>
            public bool IsSepSelected
            {
                get { return _isSepSelected; }
                set { SetProperty(ref _isSepSelected, value); }
            }
            /// <summary>
            /// 10
            /// </summary>
            public bool IsOctSelected
            {
                get { return _isOctSelected; }
                set { SetProperty(ref _isOctSelected, value); }
            }
            /// <summary>
            /// 11
            /// </summary>
            public bool IsNovSelected
            {
                get { return _isNovSelected; }
                set { SetProperty(ref _isNovSelected, value); }
            }
            /// <summary>
            /// 12
            /// </summary>
            public bool IsDecSelected
            {
                get { return _isDecSelected; }
                set { SetProperty(ref _isDecSelected, value); }
            }
            /// <summary>
            /// 属性已经更改
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void YearSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // The same keep-one rule as MonthSelect, applied to twelve months: break when
                // another month is still checked, or else set the changed month back to true.
                switch (e.PropertyName)
                {
                    // Example: January and June are checked and January is unchecked; June keeps
                    // the set non-empty, so the change stands. If June is then unchecked, it is
                    // set back to true.
                    case nameof(IsJanSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        // Setting true here re-enters the handler, which now sees January checked
                        // and breaks, so the recursion stops after one level.
                        IsJanSelected = true;
                        break;
                    case nameof(IsFebSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsFebSelected = true;
                        break;
                    case nameof(IsMarSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsMarSelected = true;
                        break;
                    case nameof(IsAprSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsAprSelected = true;
                        break;
                    case nameof(IsMaySelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsMaySelected = true;
                        break;
                    case nameof(IsJunSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsJunSelected = true;
                        break;
                    case nameof(IsJulSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsJulSelected = true;
                        break;
                    case nameof(IsAugSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsAugSelected = true;
                        break;
                    case nameof(IsSepSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsSepSelected = true;
                        break;
                    case nameof(IsOctSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsOctSelected = true;
                        break;
                    case nameof(IsNovSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        IsNovSelected = true;
                        break;
                    // December is handled exactly like the other eleven months.
                    case nameof(IsDecSelected):
                        if (IsExitSelect())
                        {
                            break;
                        }
                        // Reached only when December was the last checked month and was just
                        // unchecked.
                        IsDecSelected = true;
                        break;
                }
            }
            /// <summary>
            /// 已经存在选中项
            /// </summary>
            /// <returns></returns>
            private bool IsExitSelect()
            {
                // A short-circuit OR over the twelve month flags. It is false only when every
                // month is unchecked, which is the condition under which the handler restores the
                // month that changed.
                return IsJanSelected || IsFebSelected || IsMarSelected || IsAprSelected || IsMaySelected ||
                       IsJunSelected || IsJulSelected || IsAugSelected || IsSepSelected || IsOctSelected ||
                       IsNovSelected || IsDecSelected;
            }
        }
    }
}
