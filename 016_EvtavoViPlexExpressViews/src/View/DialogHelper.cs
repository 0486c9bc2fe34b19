/*
 * Offers a blocking prompt that returns a boolean. It builds a DialogWindow, configures its view
 * model with the dialog type and tip key, and turns the button result reported through the view
 * model callback into the return value.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.Views.View
{
    public static class DialogHelper
    {
        /// <summary>
        /// 同步弹窗
        /// </summary>
        /// <param name="tips">显示信息 [ResourceKey]内容</param>
        /// <param name="type">弹窗类型 不同的按钮展示情况</param>
        /// <returns>按钮点击类型</returns>
        public static bool ShowDialog(string tips, DialogTypeEnum type)
        {
            int Flag = 0;

            var reqDialog = new DialogWindow();
            var vm = (DialogBoxViewModel)reqDialog.DataContext;
            vm.SetDialogType(type, tips);
            // A "1" result adds one to Flag and any other result sets it to 100, so a single
            // confirmation leaves Flag at 1, the target value passed to WaitForSomeFlag after the
            // modal dialog returns.
            vm.Callback = new Action<string>((string res) =>
            {
                if (res == "1")
                {
                    Flag += 1;
                }
                else
                {
                    Flag = 100;
                };
            });

            reqDialog.ShowDialog();
            bool res = WaitForFlag.WaitForSomeFlag(1, ref Flag);

            return res;
        }

    }
}
