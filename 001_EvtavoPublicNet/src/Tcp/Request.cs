/*
 * Tracks one network's requests in flight by sequence number. Add draws a free sequence from
 * AtomicInteger, registers the request with an optional timeout timer, stamps the sequence on it
 * and hands it to the network, all under one lock. Responses are matched later through
 * GetRequestBy, and Cancel, called by the request itself or by its timer, disposes the timer and
 * drops the entry. AtomicInteger reads the queue's own dictionary, so a sequence stays reserved
 * until Cancel removes it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ICSharpCode.SharpZipLib.BZip2;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Util;
using Nova.LCT.GigabitSystem.Log;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// Hands out sequence numbers that are not current keys of the shared dictionary, which it
    /// reads but never changes. Example: a counter of 4 with keys 5 and 6 present returns 7 after
    /// three tries; after 1,000,000 occupied values it throws NoSequenceException.
    /// </summary>
    public class AtomicInteger<T>
    {
        private const int MAX_FOLLOWING_COUNT = 1000000;
        private readonly IDictionary<int, T> _snRequestDictionary;

        private int _sequence;
        private readonly object lockSequence = new object();

        public AtomicInteger(IDictionary<int, T> dictionary)
        {
            _snRequestDictionary = dictionary;
        }


        public int Sequence
        {
            get
            {
                lock (lockSequence)
                {
                    int retry = 0;
                    do
                    {
                        retry++;
                        // The counter is never reset, so numbers keep rising across calls; past
                        // int.MaxValue it wraps in the default unchecked context.
                        ++_sequence;
                        if (!_snRequestDictionary.ContainsKey(_sequence))
                        {
                            return _sequence;
                        }
                    } while (retry < MAX_FOLLOWING_COUNT);
                    throw new NoSequenceException("dd");
                }
            }
        }
    }

    public class RequestQueue
    {
        public const String TAG = "RequestQueue";
        private readonly IDictionary<int, RequestWrapper> _snRequestDictionary;
        private readonly AtomicInteger<RequestWrapper> _atomicInteger;
        private readonly INetwork _network;
        private readonly object lockAdd = new object();
        private readonly object lockCancel = new object();
        private readonly object lockGetRequestBy = new object();

        public RequestQueue(INetwork network)
        {
            _snRequestDictionary = new Dictionary<int, RequestWrapper>();
            _atomicInteger = new AtomicInteger<RequestWrapper>(_snRequestDictionary);
            _network = network;
        }

        /// <summary>
        /// Pairs a request with a one-shot timer that calls the request's Cancel after timeout
        /// milliseconds; a timeout of 0 or less starts no timer.
        /// </summary>
        public class RequestWrapper
        {
            private readonly Timer _timer;
            private readonly long _timeoutMillisc;
            private IRequest _request;

            public IRequest Request { get { return _request; } set { _request = value; } }

            public RequestWrapper(IRequest request, long timeout)
            {
                _request = request;
                _timeoutMillisc = timeout;
                if (timeout > 0)
                {
                    _timer = new Timer(timerCallback, null, timeout, 0);
                }
            }

            private void timerCallback(object obj)
            {
                _request.Cancel();
                _timer.Dispose();
            }

            public void _wrapperDispose()
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                }
            }

        }

        /// <summary>
        /// Registering the request and setting Sequence before performRequest lets a response that
        /// arrives at once find it through GetRequestBy. Returns null only when no sequence is
        /// free; other exceptions propagate.
        /// </summary>
        public IRequest Add(IRequest request)
        {
            try
            {
                lock (lockAdd)
                {
                    int sequence = getSequenceAndIncrement();
                    _snRequestDictionary.Add(sequence, new RequestWrapper(request, request.Timeout));
                    request.Sequence = sequence;
                    _network.performRequest(request);
                    return request;
                }
            }
            catch (NoSequenceException e)
            {
                SystemLogCtrl.Error(e.ToString());
            }


            


            return null;
        }

        /// <summary>
        /// An unknown sequence is harmless here, because Dictionary.Remove just returns false.
        /// </summary>
        internal void Cancel(int sequence)
        {
            lock (lockAdd)
            {
                RequestWrapper wrapper;
                if (_snRequestDictionary.TryGetValue(sequence, out wrapper))
                {
                    wrapper._wrapperDispose();
                }

                _snRequestDictionary.Remove(sequence);
            }
        }

        public IRequest GetRequestBy(int sequence)
        {
            
                lock (lockAdd)
                {
                    RequestWrapper wrapper;
                    if (_snRequestDictionary.TryGetValue(sequence, out wrapper))
                    {
                        return wrapper.Request;
                    }
                    return null;
                }
        }

        private int getSequenceAndIncrement()
        {
            return _atomicInteger.Sequence;
        }
    }
}
