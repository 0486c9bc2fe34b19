/*
 * Answers hub protocol requests. SendMessage walks each transaction and builds a reply entry that
 * starts with IsSuccess 0. It fills the entry locally for the screen list, the current language or
 * the local time, and otherwise forwards the request to a gateway relay or the advanced-feature
 * manager. Replies pile up in one shared TProtocols, which is handed to the callback after each
 * entry is added. The local getters give JSON and success 1 for GET_INFO; for any other action
 * they give a describe message and leave success at 0.
 */
using Evtavo.Platform.BLL.Screen.Common;
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Platform.Hub;
using Evtavo.Platform.JsonConvert;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace Evtavo.Platform.BLL.Screen
{
  public class ScreenHubDao : IHubDao
  {
    public string Action { get; set; } = "0";

    /// <summary>
    /// Example: a screen item followed by a language item fires the callback twice with the same
    /// resModels, first holding one entry and then two. Relay and feature replies append to that
    /// same object whenever their handlers run.
    /// </summary>
    public void SendMessage(TProtocols tProtocols, string modelDate, Action<TProtocols> callBack)
    {
      TProtocols resModels = new TProtocols() { Key = tProtocols.Key, TransactionList = new List<TProtocol>() };
      AdvanceFeatureManager advanceFeatureManager = new AdvanceFeatureManager();
      foreach (TProtocol item in tProtocols.TransactionList)
      {
        // Declared inside the loop so that every lambda below captures its own reply entry.
        TProtocol tempTProtocol = new TProtocol() { What = item.What, Type = item.Type, Action = item.Action, IsSuccess = 0, Sn = item.Sn };
        switch (item.What)
        {
          case WhatType.WHAT_SCREEN:
            GetScreen(item, ref tempTProtocol);
            resModels.TransactionList.Add(tempTProtocol);
            callBack?.Invoke(resModels);
            if (tempTProtocol.IsSuccess == 1)
            {
              // On success, installs a store handler that resends a fresh one-entry screen list
              // each time the store reports "ChangeScreenState". The handler is assigned with =
              // rather than +=, so a later screen request's handler takes the place of this one.
              ScreenProtoStore.GetInstance().callBack = (r) =>
              {
                if (r == "ChangeScreenState")
                {
                  GetScreen(item, ref tempTProtocol);
                  callBack?.Invoke(new TProtocols() { Key = tProtocols.Key, TransactionList = new List<TProtocol>() { tempTProtocol } });
                }
              };
            }
            break;
          case WhatType.WHAT_CURRENT_LANGUAGE:
            GetCurrentLanguage(item, ref tempTProtocol);
            resModels.TransactionList.Add(tempTProtocol);
            callBack?.Invoke(resModels);
            break;
          case WhatType.WHAT_TIME_NOW:
            GetTimeNow(item, ref tempTProtocol);
            resModels.TransactionList.Add(tempTProtocol);
            callBack?.Invoke(resModels);
            break;
          default:

            // Only an HTTP_EXTEND rename request carrying string data can use the relay; its ip,
            // port and token come from modelDate parsed as ScreenData.
            if (item.What == WhatType.HTTP_EXTEND && item.Action == ActionType.SYSSET_FILE_RENAME && item.Type == TaskDataType.TASK_DATA_TYPE_STRING)
            {
              ScreenData screenData = Newtonsoft.Json.JsonConvert.DeserializeObject<ScreenData>(modelDate);

              // The relay is used only when the port is exactly 16674. For any other port, or when
              // modelDate parses to null, control falls through to the advanced-feature call.
              if (screenData != null && screenData.port == 16674)
              {
                GatewayHttpRequest.HttpPostRequestAsync($"/terminal/core/v1/relay/function", screenData.ip, screenData.port, screenData.token, item.JsonData, (data, code) =>
                {
                  tempTProtocol.IsSuccess = 1;
                  tempTProtocol.JsonData = iJsonConvert.SerializeObject(data);
                  resModels.TransactionList.Add(tempTProtocol);
                  callBack?.Invoke(resModels);
                }, (obj, errCode) =>
                {
                  tempTProtocol.IsSuccess = -1;
                  tempTProtocol.JsonData = iJsonConvert.SerializeObject(obj);
                  resModels.TransactionList.Add(tempTProtocol);
                  callBack?.Invoke(resModels);
                }, null);
                // Breaks out of the switch right after starting the post, so the advanced-feature
                // call is skipped for this item.
                break;
              }
            }
            else
            {
              // Every other request is first logged to the HTTP failure log with its What, Action
              // and Type, and is then still passed to the advanced-feature manager.
              FileManager.WriteToFileAppend(DataUtil.HttpFailLogPath, $"未集成Http接口：{item.What}-{item.Action}-{item.Type}");
            }

            // On success, successRes.t is serialized with IsSuccess 1; on failure, the whole error
            // object is serialized with IsSuccess -1.
            advanceFeatureManager.PowerSetAndGetMethod(item, (successRes) =>
            {
              tempTProtocol.IsSuccess = 1;
              tempTProtocol.JsonData = iJsonConvert.SerializeObject(successRes.t);
              resModels.TransactionList.Add(tempTProtocol);
              callBack?.Invoke(resModels);
            }, (errorRes) =>
            {
              tempTProtocol.IsSuccess = -1;
              tempTProtocol.JsonData = iJsonConvert.SerializeObject(errorRes);
              resModels.TransactionList.Add(tempTProtocol);
              callBack?.Invoke(resModels);
            });
            break;
        }
      }
    }

    private string GetTimeNow(TProtocol item, ref TProtocol tProtocol)
    {
      string json = null;
      if (item.Action == ActionType.GET_INFO)
      {
        // The local time, in the current culture's format, is sent under the key isEnable.
        string time = DateTime.Now.ToString();
        var localTime = new { isEnable = time };
        json = iJsonConvert.SerializeObject(localTime);
        tProtocol.IsSuccess = 1;
        tProtocol.JsonData = json;
      }
      else
      {
        // Example: What W with action A gives {"describe":"What W No Action A"}, and the method
        // returns null.
        string describe = $"What {tProtocol.What} No Action {tProtocol.Action}";
        tProtocol.JsonData = "{ \"describe\":\"" + describe + "\"}";
      }

      return json;
    }

    private string GetCurrentLanguage(TProtocol item, ref TProtocol tProtocol)
    {
      string json = null;
      if (item.Action == ActionType.GET_INFO)
      {
        // Only a null setting falls back to "ZH".
        string currentLanguage = ConfigFileManager.GetValueByKey("CurrentLanguage");
        if (currentLanguage == null)
        {
          currentLanguage = "ZH";
        }
        var lang = new { lang = currentLanguage };
        json = iJsonConvert.SerializeObject(lang);

        tProtocol.IsSuccess = 1;
        tProtocol.JsonData = json;
      }
      else
      {
        string describe = $"What {tProtocol.What} No Action {tProtocol.Action}";
        tProtocol.JsonData = "{ \"describe\":\"" + describe + "\"}";
      }

      return json;
    }


    private string GetScreen(TProtocol item, ref TProtocol tProtocol)
    {
      string json = null;
      if (item.Action == ActionType.GET_INFO)
      {
        ObservableCollection<ScreenProtoModel> screens = ScreenProtoStore.GetInstance().Screenlist;

        SFConfigs _supportedFunctionConfig = ConfigFileManager.SFConfigs;
        // Select is lazy, so the wrappers and their config lookups are built while SerializeObject
        // enumerates the store's list.
        var localScreenList = screens.Select(x =>
        {
          ScreenHubModel localScreen = new ScreenHubModel(x);
          // Each screen takes the first supported-function entry with the same Sn; when none
          // matches, ProductDevice is null.
          SFConfigItem sFConfigItem = _supportedFunctionConfig.SFConfigItemList.FirstOrDefault(xx => xx.Sn == x.Sn);
          localScreen.ProductDevice = sFConfigItem == null ? null : sFConfigItem.SFConfig;
          return localScreen;
        });
        var screenList = new { ScreenProtos = localScreenList };
        json = iJsonConvert.SerializeObject(screenList);
        tProtocol.IsSuccess = 1;
        tProtocol.JsonData = json;
      }
      else
      {
        string describe = $"What {tProtocol.What} No Action {tProtocol.Action}";
        tProtocol.JsonData = "{ \"describe\":\"" + describe + "\"}";
      }
      return json;
    }

    /// <summary>
    /// Builds the same JSON as GetScreen's GET_INFO branch but returns it without touching any
    /// protocol entry.
    /// </summary>
    private string GetCurScreenStr()
    {
      ObservableCollection<ScreenProtoModel> screens = ScreenProtoStore.GetInstance().Screenlist;

      SFConfigs _supportedFunctionConfig = ConfigFileManager.SFConfigs;
      var localScreenList = screens.Select(x =>
      {
        ScreenHubModel localScreen = new ScreenHubModel(x);
        SFConfigItem sFConfigItem = _supportedFunctionConfig.SFConfigItemList.FirstOrDefault(xx => xx.Sn == x.Sn);
        localScreen.ProductDevice = sFConfigItem == null ? null : sFConfigItem.SFConfig;
        return localScreen;
      });

      return iJsonConvert.SerializeObject(new { ScreenProtos = localScreenList });
    }
  }
}
