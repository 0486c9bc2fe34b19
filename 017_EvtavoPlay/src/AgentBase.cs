/*
 * Drives a native player through PlayWrapper in one of two modes, normal play or preview, chosen
 * by the type field that each subclass sets. Most public calls forward to the wrapper and pick the
 * Play or Preview variant of a setter by type, and paths are re-encoded before they are passed on.
 * A base path shared in Common.basePath must reach the native side before playback. For that
 * reason initPlay, UpdateLanguage and ShowEmptyWindow fill in a default folder under
 * LocalApplicationData while it is still empty. A Control-based hotkey, registered on a WPF
 * window, toggles the normal player's visibility and is released when the normal player is closed.
 */
namespace Evtavo.Play
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Forms;

    /// <summary>
    /// 播放基类
    /// </summary>
    public class AgentBase : IPlay
    {
        /// <summary>
        /// 当前热键
        /// </summary>
        private string hotKeyInUse;

        /// <summary>
        /// HotKey实例
        /// </summary>
        private HotKey hotKey;

        /// <summary>
        /// Normal or Preview, fixed by the PlayAgent or PreviewAgent constructor and checked by
        /// most methods to pick the Play or Preview wrapper call.
        /// </summary>
        public EnPlayType type;
        /// <summary>
        /// 设置基路径
        /// </summary>
        /// <param name="path"></param>
        public void setBasePath(String path)
        {
            // A missing directory is created first; a failure in CreateDirectory is rethrown to
            // the caller before Common.basePath is assigned, so it stays unset.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            // Only the first path ever set is kept: Common.basePath is static and shared by both
            // agents, so once it is non-empty later calls only create the directory. The path is
            // handed to the native side for this instance's mode alone.
            if (Common.basePath.Length == 0)
            {
                Common.basePath = path;
                if (type == EnPlayType.Normal)
                {
                    PlayWrapper._setBasePath4Play(path);
                }
                else
                {
                    PlayWrapper._setBasePath4Preview(path);
                }
            }
        }

        /// <summary>
        /// Set by initPlay after the program path, rect, callback and flags have been passed to the
        /// wrapper.
        /// </summary>
        bool IsInit { get; set; }

        
        /// <summary>
        /// 初始化播放所需参数
        /// </summary>
        /// <param name="programPath">节目路径</param>
        /// <param name="x">播放窗口左上角x轴</param>
        /// <param name="y">播放窗口左上角y轴</param>
        /// <param name="width">播放窗口宽度</param>
        /// <param name="height">播放窗口高度</param>
        /// <param name="startPlay">开始播放回调</param>
        /// <param name="topPattern">窗口置顶模式</param>
        /// <param name="visible">可见性</param>
        /// <exception cref="Exception"></exception>
        private void initPlay(String programPath, int x, int y, int width, int height, commonDelegate startPlay, EnNovaPlayerTopPattern topPattern, Boolean visible)
        {
            // Falls back to a folder under the user's LocalApplicationData when no base path is
            // set, so the native side has one before the program path is given.
            if(Common.basePath.Length == 0)
            {
                String basePath = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ViPlexExpress\\");
                setBasePath(basePath);
            }
            String programPathUTF8 = string2UTF_8(programPath, Encoding.Default, Encoding.UTF8);
            if (type == EnPlayType.Normal)
            {
                PlayWrapper._setProgramPath4Play(programPathUTF8);
                PlayWrapper._setRect4Play(x, y, width, height);
                PlayWrapper._setStartDelegate4Play(startPlay);
                PlayWrapper._setTopPattern4Play(topPattern);
                PlayWrapper._setVisible4Play(visible);
            }
            else
            {
                PlayWrapper._setProgramPath4Preview(programPathUTF8);
                PlayWrapper._setRect4Preview(x, y, width, height);
                PlayWrapper._setStartDelegate4Preview(startPlay);
                // Preview windows are never kept on top; the topPattern argument is ignored in
                // this branch.
                PlayWrapper._setTopPattern4Preview(EnNovaPlayerTopPattern.Never);
                PlayWrapper._setVisible4Preview(visible);
            }

            this.IsInit = true;
        }
        /// <summary>
        /// Scores how likely a byte array is UTF-8. A lead byte 0xC0–0xDF (-64..-33 as sbyte)
        /// followed by a continuation byte 0x80–0xBF (-128..-65) adds its length to goodBytes and
        /// is skipped past. So does a lead byte 0xE0–0xEF (-32..-17) followed by two continuation
        /// bytes. Other high bytes count toward neither total.
        /// </summary>
        internal virtual int UTF8Probability(sbyte[] rawtext)
        {
            var score = 0;
            int i, rawtextLen = 0;
            var goodBytes = 0;
            var asciiBytes = 0;
            rawtextLen = rawtext.Length;
            for (i = 0; i < rawtextLen; i++)
            {
                // A non-negative sbyte survives the 0x7F mask unchanged, so this holds exactly for
                // bytes 0x00–0x7F.
                if ((rawtext[i] & (sbyte)0x7F) == rawtext[i])
                {
                    asciiBytes++;
                }
                else if (-64 <= rawtext[i] && rawtext[i] <= -33 && //Two-byte
                         i + 1 < rawtextLen && -128 <= rawtext[i + 1] && rawtext[i + 1] <= -65)
                {
                    goodBytes += 2;
                    i++;
                }
                else if (-32 <= rawtext[i] && rawtext[i] <= -17 && i + 2 < rawtextLen && -128 <= rawtext[i + 1] &&
                         rawtext[i + 1] <= -65 &&
                         -128 <= rawtext[i + 2] && rawtext[i + 2] <= -65)
                {
                    goodBytes += 3;
                    i += 2;
                }
            }
            // All-ASCII input, including an empty array, scores 0 here, which also avoids dividing
            // by zero below.
            if (asciiBytes == rawtextLen)
            { return 0; }
            // The score is the truncated percentage of non-ASCII bytes that sit in valid
            // sequences. Example: 10 bytes with 4 ASCII and two 3-byte sequences give 100 × 6 / 6
            // = 100, which is returned. A score of 96–98 is returned only when goodBytes exceeds
            // 30, and 95 or less gives 0.
            score = (int)(100 * (goodBytes / (float)(rawtextLen - asciiBytes)));

            if (score > 98)
                return score;
            else if (score > 95 && goodBytes > 30)
                return score;
            else
                return 0;
        }

        /// <summary>
        /// 编码格式转换
        /// </summary>
        /// <param name="defStr"></param>
        /// <param name="srcEncoding"></param>
        /// <param name="dstEncoding"></param>
        /// <returns></returns>
        string string2UTF_8(string defStr, Encoding srcEncoding, Encoding dstEncoding)
        {
            // Null or empty input is returned as is. Otherwise the text is encoded with
            // srcEncoding, converted to dstEncoding bytes and decoded back into a .NET string.
            if (string.IsNullOrEmpty(defStr))
            {
                return defStr;
            }
            byte[] data = srcEncoding.GetBytes(defStr);
            byte[] data2 = Encoding.Convert(srcEncoding, dstEncoding, data);
            return dstEncoding.GetString(data2);
        }

        /// <summary>
        /// [Normal|Preview]开始播放
        /// </summary>
        /// <param name="programPath">节目路径绝对路径</param>
        /// <param name="x">播放窗口左上角x轴</param>
        /// <param name="y">播放窗口左上角y轴</param>
        /// <param name="width">播放窗口宽度</param>
        /// <param name="height">播放窗口高度</param>
        /// <param name="startPlay">开始播放回调函数</param>
        /// <param name="closePlay">关闭播放回调函数</param>
        /// <param name="stopPlay">停止播放回调函数</param>
        /// <param name="topPattern">窗口模式</param>
        /// <param name="visible">窗口可见性</param>
        public void startPlay(String programPath, int x, int y, int width, int height, commonDelegate startPlay, commonDelegate closePlay, commonDelegate stopPlay, EnNovaPlayerTopPattern topPattern = EnNovaPlayerTopPattern.Always, Boolean visible = true)
        {
            // Common setup runs first, then the stop and close callbacks go through the Play
            // setters whatever the type, and only then does the native start run. This overload
            // defaults to a window always kept on top.
            initPlay(programPath, x, y, width, height, startPlay, topPattern, visible);
            PlayWrapper._setStopDelegate4Play(stopPlay);
            PlayWrapper._setCloseDelegate4Play(closePlay);
            PlayWrapper._startPlay();
        }

        /// <summary>
        /// [Normal|Preview] 播放预览
        /// </summary>
        /// <param name="programPath">节目路径绝对路径</param>
        /// <param name="x">播放窗口左上角x轴</param>
        /// <param name="y">播放窗口左上角y轴</param>
        /// <param name="width">播放窗口宽度</param>
        /// <param name="height">播放窗口高度</param>
        /// <param name="startPlay">开始播放回调函数</param>
        /// <param name="closePlay">关闭播放回调函数</param>
        /// <param name="topPattern">窗口模式</param>
        /// <param name="visible">窗口可见性</param>
        public void startPlay(String programPath, int x, int y, int width, int height, commonDelegate startPlay, closePreviewDelegate closePlay, EnNovaPlayerTopPattern topPattern = EnNovaPlayerTopPattern.Never, Boolean visible = true)
        {
            // The closePreviewDelegate parameter selects this overload, which defaults to a window
            // never kept on top; initPlay forces that pattern anyway when type is Preview.
            initPlay(programPath, x, y, width, height, startPlay, topPattern, visible);
            PlayWrapper._setCloseDelegate4Preview(closePlay);
            PlayWrapper._startPreview();
        }

        /// <summary>
        /// [Normal|Preview] 停止播放
        /// </summary>
        public void stopPlay()
        {
            PlayWrapper._stopPlay();
        }

        /// <summary>
        /// [Normal|Preview] 暂停播放
        /// </summary>
        public void pausePlay()
        {
            PausePlay();
        }

        /// <summary>
        /// [Normal|Preview] 继续播放
        /// </summary>
        public void resumePlay()
        {
            ResumePlay();
        }

        /// <summary>
        /// [Normal|Preview] 关闭播放
        /// </summary>
        public void closePlay()
        {
            // Closing the normal player also releases its hotkey and clears hotKeyInUse, so a
            // later SetHotkey with the same string registers it again; closing the preview leaves
            // the hotkey alone.
            if (type == EnPlayType.Normal)
            {
                PlayWrapper._closePlay();
                UnsetHotkey();
            }
            else PlayWrapper._closePreview();
        }

        /// <summary>
        /// [Normal|Preview]获取播放日志
        /// </summary>
        /// <returns></returns>
        public string GetPlayLog()
        {
            // A 200-byte buffer pre-filled with 0x26, the ASCII '&', is passed to native code by
            // reference to its first element. Only the text before the first '&' is returned,
            // which drops the untouched filler. If no '&' remains, the whole decoded buffer is
            // returned.
            var retBuff = Enumerable.Repeat((byte)0x26, 200).ToArray();
            PlayWrapper._getLocalPlayLog(ref retBuff[0]);
            var str= System.Text.Encoding.UTF8.GetString(retBuff);
            return str.Split('&')[0];
        }

        /// <summary>
        /// [Normal|Preview]获取播放窗口客户区左上角的位置和大小
        /// </summary>
        /// <returns></returns>
        public string GetPreviewRect()
        {
            // Uses the same '&'-filled 200-byte buffer scheme as GetPlayLog, here for the window
            // position and size text.
            var retBuff = Enumerable.Repeat((byte)0x26, 200).ToArray();
            PlayWrapper._getPreviewRect(ref retBuff[0]);
            var str = System.Text.Encoding.UTF8.GetString(retBuff);
            return str.Split('&')[0];
        }

        /// <summary>
        /// 设置窗口置顶模式
        /// </summary>
        /// <param name="topPattern"></param>
        void IPlay.setTopPattern(EnNovaPlayerTopPattern topPattern)
        {
            if (type == EnPlayType.Normal)
            {
                PlayWrapper._setTopPattern4Play(topPattern);
            }
            else
                PlayWrapper._setTopPattern4Preview(topPattern);
        }

        /// <summary>
        /// 开始监控配置路径文件
        /// </summary>
        /// <param name="jsonFilePath">配置路径文件</param>
        /// <param name="jsonKey">配置key</param>
        /// <param name="w">宽</param>
        /// <param name="h">高</param>
        /// <param name="closeDel">回调</param>
        public void StartMonitor(string jsonFilePath, string jsonKey, int w, int h, commonDelegate closeDel)
        {
            // Only the file path is re-encoded; the key, size and callback go to the wrapper as
            // given.
            string jsonFilePathUTF8 = string2UTF_8(jsonFilePath, Encoding.Default, Encoding.UTF8);
            PlayWrapper._startMonitor(jsonFilePathUTF8, jsonKey, w, h, closeDel);
        }

        /// <summary>
        /// 更新播放器语言
        /// </summary>
        /// <param name="jsonFilePath">json文件路径</param>
        /// <param name="jsonKey">key</param>
        public void UpdateLanguage(string jsonFilePath, string jsonKey)
        {
            // Needs a base path just as initPlay does, so the same default folder is applied when
            // none is set.
            if (Common.basePath.Length == 0)
            {
                String basePath = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ViPlexExpress\\");
                setBasePath(basePath);
            }
            string jsonFilePathUTF8 = string2UTF_8(jsonFilePath, Encoding.Default, Encoding.UTF8);
            PlayWrapper._updateLanguage(jsonFilePathUTF8, jsonKey);
        }

        /// <summary>
        /// 停止监控配置路径文件
        /// </summary>
        public void StopMonitor()
        {
            PlayWrapper._stopMonitor();
        }

        /// <summary>
        /// 设置预览标题
        /// </summary>
        /// <param name="jsonFilePath">配置路径文件</param>
        /// <param name="jsonKey">配置key</param>
        public void SetPreViewTitle(string jsonFilePath, string jsonKey)
        {
            string jsonFilePathUTF8 = string2UTF_8(jsonFilePath, Encoding.Default, Encoding.UTF8);
            PlayWrapper._setPreViewTitle(jsonFilePathUTF8, jsonKey);
        }

        /// <summary>
        /// 清除/显示窗口
        /// </summary>
        /// <param name="x">x轴</param>
        /// <param name="y">y轴</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <param name="window">窗口</param>
        /// <param name="showWindowDel"></param>
        /// <param name="setHotKeyDel"></param>
        /// <param name="topPattern"></param>
        /// <param name="visible"></param>
        public void ShowEmptyWindow(int x, int y, int width, int height, System.Windows.Window window, commonDelegate showWindowDel, commonDelegate setHotKeyDel, EnNovaPlayerTopPattern topPattern = EnNovaPlayerTopPattern.Always, Boolean visible = true, String hotKey = Common.defaultHotKey)
        {
            if (Common.basePath.Length == 0)
            {
                string basePath = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ViPlexExpress\\");
                setBasePath(basePath);
            }
            // Only normal mode does anything further: rect, callback, top pattern and visibility
            // are set and the hotkey is registered before the empty window is shown. In Preview
            // mode the call only ensures a base path.
            if (type == EnPlayType.Normal)
            {
                PlayWrapper._setRect4Play(x, y, width, height);
                PlayWrapper._setCallback4EmptyWindow(showWindowDel);
                PlayWrapper._setTopPattern4Play(topPattern);
                PlayWrapper._setVisible4Play(visible);
                SetHotkey(window, hotKey, setHotKeyDel);  // 设置热键
                PlayWrapper._showEmptyWindow();
            }
        }
        /// <summary> Ctrl + h</summary>
        /// <returns></returns>
        public Boolean GetVisible()
        {
            // Reads the Play-side visibility whatever this agent's type is.
            return PlayWrapper._getVisible4Play();

        }
        public void SetVisible(Boolean visible)
        {
            // Ignored in Preview mode.
            if (type == EnPlayType.Normal)
                PlayWrapper._setVisible4Play(visible);
        }

        /// <summary>
        /// hotKeyStr must contain '+', because the part after the first '+' names the key; a
        /// missing '+' makes the index throw before the try. The key is the first ASCII byte of
        /// that part in upper case, so "Ctrl+h" gives "H", byte 72, cast to Keys. Control is always
        /// the modifier, whatever is written before '+'.
        /// </summary>
        public void SetHotkey(Window window, string hotKeyStr, commonDelegate setHotkey)
        {
            if (hotKeyStr == hotKeyInUse) return;
            string keyStr = hotKeyStr.Split('+')[1];
            int keyValue = Encoding.ASCII.GetBytes(keyStr.ToUpperInvariant())[0];
            // Saved before UnsetHotkey clears hotKeyInUse, so the catch can restore it.
            string previousHotKey = hotKeyInUse;
            
            try
            {
                // The old registration is released first; if the new one fails, the catch
                // re-registers the old key.
                UnsetHotkey();
                hotKey = new HotKey(window, HotKey.KeyFlags.MOD_CONTROL, (Keys)keyValue);
                hotKey.Register();
                hotKey.OnHotKey += new HotKey.OnHotKeyEventHandler(HotKey_OnHotKey);
                setHotkey?.Invoke(EnNovaPlayerResult.NOVAPLAYERERROR_OK);
                // hotKeyInUse changes only after Register and the callback return without
                // throwing.
                hotKeyInUse = hotKeyStr;
            }
            catch (Exception)
            {
                setHotkey?.Invoke(EnNovaPlayerResult.NOVAPLAYERERROR_FAILED);
                // The restore uses a null callback so the failure is not reported twice.
                // The key that was in use before this call is restored, since UnsetHotkey has
                // already cleared hotKeyInUse.
                if (!string.IsNullOrWhiteSpace(previousHotKey)) SetHotkey(window, previousHotKey, null);
            }
        }

        /// <summary>
        /// Unregisters and detaches the handler when a registration exists, and clears hotKeyInUse
        /// in every case; the hotKey field keeps its old instance.
        /// </summary>
        private void UnsetHotkey()
        {
            if (hotKey != null)
            {
                hotKey.Unregister();
                hotKey.OnHotKey -= new HotKey.OnHotKeyEventHandler(HotKey_OnHotKey);
            }
            hotKeyInUse = null;
        }

        /// <summary>
        /// Toggles the normal player's visibility through the factory's Normal agent, whichever
        /// agent registered the key.
        /// </summary>
        private void HotKey_OnHotKey()
        {
            SetVisible(!Evtavo.Play.PlayFactory.getAgent(EnPlayType.Normal).GetVisible());
        }

        /// <summary>
        /// 继续播放
        /// </summary>
        public void ResumePlay()
        {
            PlayWrapper._resumePlay();
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        public void PausePlay()
        {
            PlayWrapper._pausePlay();

        }
    }
}
