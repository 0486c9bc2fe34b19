/*
 * Wraps outgoing posts and requests in holders that carry a destination id, a what code, an
 * argument and a payload, together with callbacks that the network layer invokes later. When
 * ObjectPost builds the chain, it serializes an object to a JSON string, StringPost turns that
 * string into UTF-8 bytes, and BasePost holds the bytes. On an update, the BasePost callback runs
 * StringPost.OnUpdate, which decodes the text and hands it to ObjectPost.OnUpdate for
 * deserialization, so results flow back up the same chain. PostQueue keeps PostChannel objects
 * keyed by their what code, and Request carries a request's fields plus success and error
 * callbacks and leaves its RequestQueue when cancelled.
 */
using System;
using ICSharpCode.SharpZipLib.BZip2;
using Evtavo.Public.Util;
using Evtavo.Public.Net.Common;
using Nova.LCT.GigabitSystem.Log;
using System.Text;
using System.Collections.Generic;

namespace Evtavo.Public.Net.Tcp
{
        /// <summary>
        /// Innermost post holder. Id, What and Arg stay settable after construction, while Data and
        /// DataLength are fixed; a null onUpdate makes deliverUpdate a no-op.
        /// </summary>
        public class BasePost : IPost
        {
            private readonly Action<PostedInfo> mOnUpdate;
            public readonly byte[] Data;
            public readonly int DataLength;

            private int mId;
            private short mWhat;
            private int mArg;
            /// <summary>
            /// Defaults to true. StringPost and ObjectPost expose this same flag through their own
            /// IsResultInMain, so setting it on any wrapper in a chain changes it here.
            /// </summary>
            private bool mResultInMain = true;

            public int Id
            {
                get
                {
                    return mId;
                }
                set
                {
                    mId = value;
                }
            }

            public short What
            {
                get
                {
                    return mWhat;
                }
                set
                {
                    mWhat = value;
                }
            }

            public int Arg
            {
                get
                {
                    return mArg;
                }
                set
                {
                    mArg = value;
                }
            }

            /// <summary>
            /// channel is stored as Id; StringPost passes the exact encoded byte count as
            /// dataLength, or 0 with null data.
            /// </summary>
            public BasePost(int channel, short what, int arg, byte[] data, int dataLength, Action<PostedInfo> onUpdate)
            {
                mId = channel;
                mWhat = what;
                mArg = arg;
                Data = data;
                DataLength = dataLength;
                mOnUpdate = onUpdate;
            }

            /// <summary>
            /// Empty post with Id, What, Arg and DataLength all 0 and no Data, used by the
            /// receive-only StringPost constructor.
            /// </summary>
            public BasePost(Action<PostedInfo> onUpdate) : this(0, 0, 0, null, 0, onUpdate) { }

            public bool IsResultInMain
            {
                get
                {
                    return mResultInMain;
                }
                set
                {
                    mResultInMain = value;
                }
            }

            /// <summary>
            /// Called with a result for this post. For wrapped posts the callback is the outer
            /// wrapper's OnUpdate, so this call drives the decoding chain.
            /// </summary>
            public void deliverUpdate(PostedInfo response)
            {
                if (mOnUpdate != null)
                {
                    mOnUpdate(response);
                }

            }

            /// <summary>
            /// Explicit IPost member, so callers holding either a wrapper or the BasePost itself
            /// reach the same innermost object.
            /// </summary>
            BasePost IPost.BasePost
            {
                get
                {
                    return this;
                }
            }


        }

        /// <summary>
        /// Adapts BasePost to text: outgoing text becomes bytes, and incoming bytes are decoded
        /// back and passed with What and Arg to the caller's callback.
        /// </summary>
        public class StringPost : IPost
        {
            private readonly BasePost mBasePost;
            private readonly Action<short, int, string> mUpdateAction;

            /// <summary>
            /// Receive-only form: the inner BasePost has no destination or payload, only this
            /// wrapper's decoding callback.
            /// </summary>
            public StringPost(Action<short, int, string> onUpdate)
            {
                mBasePost = new BasePost(OnUpdate);
                mUpdateAction = onUpdate;
            }

            /// <summary>
            /// A post that carries text (UTF-8) to channel (the destination address).
            /// </summary>
            public StringPost(int channel, short what, int arg, string text, Action<short, int, string> onUpdate)
            {
                // Null text gives null data and a length of 0, while empty text gives a
                // zero-length array, also of length 0.
                byte[] data = text == null ? null : Encoding.UTF8.GetBytes(text);
                mBasePost = new BasePost(channel, what, arg, data, data == null ? 0 : data.Length, OnUpdate);
                mUpdateAction = onUpdate;
            }

            /// <summary>
            /// Decodes only the first DataLength bytes of info.Data, so a larger buffer is fine;
            /// null Data yields null text rather than an empty string. When ObjectPost builds this
            /// StringPost, mUpdateAction is ObjectPost.OnUpdate.
            /// </summary>
            private void OnUpdate(PostedInfo info)
            {
                string text = null;
                if (info.Data != null)
                {
                    text = Encoding.UTF8.GetString(info.Data, 0, info.DataLength);
                }

                mUpdateAction(info.What, info.Arg, text);
            }


            public BasePost BasePost
            {
                get
                {
                    return mBasePost;
                }
            }


            public bool IsResultInMain
            {
                get
                {
                    return mBasePost.IsResultInMain;
                }
                set
                {
                    mBasePost.IsResultInMain = value;
                }
            }
        }

        /// <summary>
        /// Outermost layer: serializes T to JSON for sending and deserializes the text returned
        /// through StringPost into T for the callback.
        /// </summary>
        public class ObjectPost<T> : IPost
        {
            private readonly StringPost mStringPost;
            private readonly Action<short, int, T> mUpdateAction;

            /// <summary>
            /// Receive-only form; OnUpdate invokes onUpdateAction only when it is non-null.
            /// </summary>
            public ObjectPost(Action<short, int, T> onUpdateAction)
            {
                mStringPost = new StringPost(OnUpdate);
                mUpdateAction = onUpdateAction;
            }

            /// <summary>
            /// A post of obj as JSON to destination, arg packed as type (bits 24-31) and action
            /// (bits 16-23), the layout NetworkResponse parses.
            /// </summary>
            public ObjectPost(int destination, short what, byte type, byte action, T obj, Action<short, int, T> onUpdateAction = null)
            {
                // Example: type 0x02 and action 0x05 give arg 0x02050000, and the low 16 bits are
                // always zero. The bytes widen to int before shifting, so a type of 0x80 or more
                // sets the sign bit and arg is negative.
                mStringPost = new StringPost(destination, what, (type << 24) | (action << 16), XBitConverter.ObjectToJsonString(obj), OnUpdate);
                mUpdateAction = onUpdateAction;
            }

            /// <summary>
            /// Null or empty text yields default(T), which is null for reference types, without a
            /// deserialization attempt; with no callback the text is not parsed at all.
            /// </summary>
            private void OnUpdate(short what, int arg, string text)
            {
                if (mUpdateAction != null)
                {
                    T obj = default(T);
                    if (!string.IsNullOrEmpty(text))
                    {
                        obj = XBitConverter.DataContractJsonDeserialize<T>(text);
                    }
                    mUpdateAction(what, arg, obj);
                }
            }


            public BasePost BasePost
            {
                get
                {
                    return mStringPost.BasePost;
                }
            }


            public bool IsResultInMain
            {
                get
                {
                    return mStringPost.IsResultInMain;
                }
                set
                {
                    mStringPost.IsResultInMain = value;
                }
            }
        }

        /// <summary>
        /// Channel for one what code, holding at most one bound post plus a free-form Tag.
        /// </summary>
        public class PostChannel
        {
            public short _what;
            private IPost mBindedPost;
            private readonly PostQueue mPostQueue;
            private object mTag;

            public short What
            {
                get
                {
                    return _what;
                }
            }

            public IPost BindedPost
            {
                get
                {
                    return mBindedPost;
                }
            }

            public PostChannel(short what, PostQueue queue)
            {
                _what = what;
                mPostQueue = queue;
            }

            /// <summary>
            /// A null post is ignored, so Bind(null) never unbinds the post already bound.
            /// </summary>
            public void Bind(IPost post)
            {
                if (post != null)
                {
                    mBindedPost = post;
                }
            }

            public object Tag
            {
                get
                {
                    return mTag;
                }
                set
                {
                    mTag = value;
                }
            }
        }

        /// <summary>
        /// Registry of PostChannel objects keyed by what code, widened to int. All three methods
        /// take lockGetChannel, so they never run concurrently with each other.
        /// </summary>
        public class PostQueue
        {
            #region FIELDS

            private readonly object lockGetChannel = new object();
            private readonly object lockCreateChannel = new object();
            private readonly object lockDestroyChannel = new object();

            private IDictionary<int, PostChannel> mPostDictionary;

            #endregion

            #region CTOR

            public PostQueue(INetwork network)
            {
                mPostDictionary = new Dictionary<int, PostChannel>();
            }

            #endregion

            #region METHODS

            /// <summary>
            /// Returns null when no channel is registered under that key.
            /// </summary>
            public PostChannel GetChannel(int sequence)
            {
                lock (lockGetChannel)
                {
                    PostChannel post;
                    if (mPostDictionary.TryGetValue(sequence, out post))
                    {
                        return post;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Returns the existing channel for a what code rather than replacing it, so repeated
            /// calls share one PostChannel. Add cannot hit a duplicate key because the check and
            /// the insert run under the same lock.
            /// </summary>
            public PostChannel CreateChannel(short what)
            {
                lock (lockGetChannel)
                {
                    if (mPostDictionary.ContainsKey(what))
                    {
                        return mPostDictionary[what];
                    }

                    PostChannel post = new PostChannel(what, this);
                    mPostDictionary.Add(what, post);
                    return post;
                }
            }

            /// <summary>
            /// Removes by channel.What; returns false for a null channel or one that is not
            /// registered.
            /// </summary>
            public bool DestroyChannel(PostChannel channel)
            {
                lock (lockGetChannel)
                {
                    if (channel != null)
                    {
                        return mPostDictionary.Remove(channel.What);
                    }
                    return false;
                }
            }

            #endregion
        }


        /// <summary>
        /// Request record: what code, action, type, argument and payload, plus success and error
        /// callbacks. RequestQueue.Add assigns Sequence, and that number identifies the request for
        /// Cancel and lookups.
        /// </summary>
        public class Request : IRequest
        {
            private readonly RequestResult mOnSuccess;
            private readonly RequestResult mOnError;

            private int _sequence;
            private bool _isResultInMain = true;
            /// <summary>
            /// Milliseconds. RequestQueue.Add reads it through IRequest.Timeout for the wrapper
            /// timer, and a value of 0 or less means no timer.
            /// </summary>
            private long _timoutMillisc;
            public readonly short What;
            public readonly byte Action;
            public readonly byte Type;
            public readonly short Arg;
            public readonly byte[] Data;
            public readonly int DataLength;

            private RequestQueue _queue;

            public RequestQueue Queue { get { return _queue; } set { _queue = value; } }

            public int Sequence
            {
               get { return _sequence; }
               set { _sequence = value; }
            }

            public long Timeout
            {
               get { return _timoutMillisc; }
               set { _timoutMillisc = value; }
            }


            Request IRequest.Request { get { return this; } }

            public bool IsResultInMain
            {
                get { return _isResultInMain; }
                set { _isResultInMain = value; }
            }

            /// <summary>
            /// Does nothing until Queue is set; otherwise the queue disposes the timeout timer and
            /// drops the entry for this Sequence. Neither callback is invoked.
            /// </summary>
            public void Cancel()
            {
                if (_queue != null)
                {
                    _queue.Cancel(_sequence);
                }
            }

            public Request(short what, byte action, byte type, short arg, byte[] data, int dataLength, RequestResult onSuccess, RequestResult onError)
            {
                What = what;
                Action = action;
                Type = type;
                Arg = arg;
                Data = data;
                DataLength = dataLength;
                mOnSuccess = onSuccess;
                mOnError = onError;
            }

            /// <summary>
            /// Both deliver methods are no-ops when the matching callback is null.
            /// </summary>
            public void deliverSuccess(NetworkResponse response)
            {
                if (mOnSuccess != null)
                {
                    mOnSuccess(response);
                }
            }

            public void deliverError(NetworkResponse response)
            {
                if (mOnError != null)
                {
                    mOnError(response);
                }
            }

            /// <summary>
            /// Packs action into bits 0-7, type into bits 8-15 and arg into bits 16-31. Example:
            /// action 1, type 2 and arg 3 give 0x00030201; arg -1 is masked to 0xFFFF, which makes
            /// the result negative.
            /// </summary>
            public int JointArgument(Byte action, Byte type, Int16 arg)
            {
                return (0xFF & action) | ((0xFF & type) << 8) | (0xFFFF & arg) << 16;
            }

        }
}
