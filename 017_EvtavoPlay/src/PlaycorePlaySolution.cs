/*
 * Wraps one native playcore player handle and forwards each operation to PlayWrapper with that
 * handle. The constructor first makes sure the one-time initializer and the Preview agent with its
 * base path exist, then creates the player in preview or normal form by playType. Each operation
 * checks that the handle is non-zero and the valid flag is set; otherwise it returns -1, or false
 * for visibility, without calling native code. When the native side reports destruction through
 * the stored callback, the player is destroyed and marked invalid, and CallbackAction runs.
 */
using System;
using System.Text;

namespace Evtavo.Play
{
    public class PlaycorePlaySolution
    {
        /// <summary>
        /// Native player handle; IntPtr.Zero when creation failed or after DestroyPlaycorePlayer.
        /// </summary>
        private IntPtr playPtr;
        private Boolean _isplayPtrValueble;
        //回调事件
        private commonplayCoreDelegate destroyplayCoreDelegate;
        private Action _callbackAction;
        public PlaycorePlaySolution(EnPlayType playType = EnPlayType.Preview, Boolean isLongScreen = false)
        {
            // Forces the one-time native _prePlay and a base path before any player is created.
            PlayInitializer.GetInstance();
            PlayFactory.getAgent(EnPlayType.Preview);
            _isplayPtrValueble = false;
            CallbackAction = null;
            //注册回调函数
            destroyplayCoreDelegate = destroyplayCoreDel;
            playPtr = IntPtr.Zero;
            // A playType other than Preview or Normal leaves the handle at zero, so the object
            // stays invalid.
            if (playType == EnPlayType.Preview)
            {
                // The delegate passed here is also held in a field, which keeps it referenced for
                // the life of this object while native code may call it.
                playPtr = PlayWrapper._createPlaycorePlayer(destroyplayCoreDelegate, true, isLongScreen);
            }
            else if (playType == EnPlayType.Normal)
            {
                playPtr = PlayWrapper._createPlaycorePlayer(destroyplayCoreDelegate, false, isLongScreen);
            }
            if (playPtr != IntPtr.Zero)
            {
                _isplayPtrValueble = true;
            }

        }

        /// <summary>
        /// 编码格式转换
        /// </summary>
        /// <param name="defStr"></param>
        /// <param name="srcEncoding"></param>
        /// <param name="dstEncoding"></param>
        /// <returns></returns>
        private static string String2UTF_8(string defStr, Encoding srcEncoding, Encoding dstEncoding)
        {
            if (string.IsNullOrEmpty(defStr))
            {
                return defStr;
            }
            byte[] data = srcEncoding.GetBytes(defStr);
            byte[] data2 = Encoding.Convert(srcEncoding, dstEncoding, data);
            return dstEncoding.GetString(data2);
        }

        /// <summary>
        /// 销毁回调函数
        /// </summary>
        private void destroyplayCoreDel()
        {
            // Destroy runs before the flag is cleared, because DestroyPlaycorePlayer acts only
            // while PlaycorePtrIsValued is true. After that, CallbackAction, if set, learns that
            // the player is gone.
            DestroyPlaycorePlayer();
            _isplayPtrValueble = false;
            CallbackAction?.Invoke();          
        }

        /// <summary>退出回调</summary>
        public Action CallbackAction
        {
            set
            {
                _callbackAction = value;
            }
            get
            {
                return _callbackAction;
            }
        }


        /// <summary>
        /// 播放器对象是否存在
        /// </summary>
        /// <returns></returns>
        public Boolean PlaycorePtrIsValued()
        {
            // Both conditions are needed: DestroyPlaycorePlayer zeroes the handle, while only the
            // native destroy callback clears the flag.
            if (playPtr == (IntPtr)0)
                return false;
            return _isplayPtrValueble;
        }


        /// <summary>
        /// 设置播放内容的位置 大小
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public int SetPlaycoreRect(int x, int y, int width, int height)
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._setPlaycoreRect(playPtr, x, y, width, height));
            return (-1);
        }


        /// <summary>
        /// 开始播放
        /// </summary>
        /// <param name="jsonPath"></param>
        /// <returns></returns>
        public int StartPlaycorePlay(string jsonPath)
        {
            if (PlaycorePtrIsValued() && jsonPath != null)
            {
                // Any current playback is stopped before the new configuration starts; a null path
                // returns -1 without stopping anything.
                PlayWrapper._stopPlaycorePlay(playPtr);
                return (PlayWrapper._startPlaycorePlay(playPtr, String2UTF_8(jsonPath, Encoding.Default, Encoding.UTF8)));
            }
            return (-1);
        }


        ///<summary>设置标题</summary>
        public int SetTitlePlaycore(string strTitle)
        {
            // Unlike the path in StartPlaycorePlay, the title is passed without re-encoding; null
            // returns -1.
            if (PlaycorePtrIsValued() && strTitle != null)
                return (PlayWrapper._setTitlePlaycore(playPtr, strTitle));
            return (-1);
        }


        /// <summary>
        /// 设置右击菜单
        /// </summary>
        /// <param name="strMenu"></param>
        /// <returns></returns>
        public int SetRightMenuPlaycore(string strMenu)
        {
            // The menu text is passed as given; null returns -1.
            if (PlaycorePtrIsValued() && strMenu != null)
                return (PlayWrapper._setRightMenuPlaycore(playPtr, strMenu));
            return (-1);
        }

        public int StopPlaycorePlay()
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._stopPlaycorePlay(playPtr));
            return (-1);
        }

        public int PausePlaycore()
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._pausePlaycore(playPtr));
            return (-1);
        }

        public int ResumePlaycore()
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._resumePlaycore(playPtr));
            return (-1);
        }

        public int SetVisiblePlaycore(Boolean visible)
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._setVisiblePlaycore(playPtr, visible));
            return (-1);
        }

        public Boolean GetVisiblePlaycore()
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._getVisiblePlaycore(playPtr));
            return (false);
        }

        public int SetTopPlaycore(int topmode)
        {
            if (PlaycorePtrIsValued())
                return (PlayWrapper._setTopPlaycore(playPtr, topmode));
            return (-1);
        }

        public void DestroyPlaycorePlayer()
        {
            // Stops before destroying and zeroes the handle, so later calls to every method here
            // return -1 instead of reaching the destroyed player.
            if (PlaycorePtrIsValued())
            {
                PlayWrapper._stopPlaycorePlay(playPtr);
                PlayWrapper._destroyPlaycorePlayer(playPtr);
                playPtr = IntPtr.Zero;
            }
        }
    };
}
