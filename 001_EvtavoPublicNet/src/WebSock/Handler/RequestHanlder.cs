/*
 * Turns incoming protocol messages into typed events for a hierarchy of players, tasks, layers,
 * pages and widget containers. Handle picks a branch from the message's what code, then from
 * arg.action, then from arg.type. The matching private method decodes the body as UTF-8 JSON into
 * an entity or a Loc id class and raises the corresponding event, passing the sequence number and
 * source address through unchanged. The handler keeps no state between calls apart from its
 * subscribers, and it imposes no order on messages; callers must subscribe to the events before
 * feeding messages in.
 */
using Evtavo.Public.Net.WebSock.Entity;
using Evtavo.Public.Net.WebSock.Entity.Media;
using Evtavo.Public.Net.WebSock.Entity.Proto;
using Evtavo.Public.Diagnostic;
using Proto = Evtavo.Public.Net.WebSock.Entity.Proto;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using System;
using System.Diagnostics;
using System.Text;

namespace Evtavo.Public.Net.WebSock.Handler
{
    public class RequestHandler
	{
		/// <summary>
		/// Every delegate ends with sourceAddr. The leading int, where there is one, carries the
		/// sequence number that Handle received.
		/// </summary>
		public delegate void Create<T>(int s,T t,int sourceAddr);
		public delegate void Destroy<R>(int s, R r, int sourceAddr);
        /// <summary>
        /// Destroy is overloaded by arity, with one id per level of the path to the removed object.
        /// For example, Destroy&lt;int,int&gt; carries the player id and then the task id.
        /// </summary>
        public delegate void Destroy<R, S>(int sequence, R r, S s,int sourceAddr);
        public delegate void Destroy<R, S, T>(int sequence, R r, S s, T t, int sourceAddr);
        public delegate void Destroy<R, S, T, U, V>(int sequence, R r, S s, T t, U u, V v, int sourceAddr);
        public delegate void Modify<T>(int s, T t,int sourceAddr);
		public delegate void Start<T>(int s,T t,int sourceAddr);
		public delegate void Stop<T>(int s,T t,int sourceAddr);
		public delegate void Pause<T>(int s,T t,int sourceAddr);
		public delegate void Resume<T>(int s,T t,int sourceAddr);
		public delegate void Switch<T>(int s,T t,int sourceAddr);
        /// <summary>
        /// Add has no separate sequence parameter. OnWidgetAdd passes the sequence as a, the
        /// player, task, layer, page and container ids as b to f, and the MediaInfo as s.
        /// </summary>
        public delegate void Add<A,B,C,D,E,F,S>(A a,B b,C c, D d, E e, F f, S s, int sourceAddr);
		public delegate void Traffic(int s, int sourceAddr);
		public delegate void Get(int s, string path, int sourceAddr);
		public delegate void Clear(int s, int sourceAddr);
		public delegate void ClearTask(int s, TaskData taskData, int sourceAddr);
		public delegate void GetDel(int s, int sourceAddr);
		/// <summary>
		/// Events are raised without a null check, so each event that Handle can reach needs a
		/// subscriber before messages arrive. Otherwise the raising method throws
		/// NullReferenceException, and only AddWidget and GetTrafficsInfo catch it; everywhere else
		/// it propagates out of Handle.
		/// </summary>
		public event Create<Player> OnPlayerCreate;
		public event Create<Task> OnTaskCreate;
		public event Create<Page> OnPageCreate;
		public event Create<WidgetContainer> OnWidgetContainerCreate;

		public event Destroy<int> OnPlayerDestroy;
        public event Destroy<int,int> OnTaskDestroy;
        public event Destroy<int, int, int> OnPageDestroy;
        public event Destroy<int,int,int,int,int> OnWidgetContainerDestroy;

		public event Modify<Task> OnTaskModify;

		public event Start<Page> OnPageStart;
		public event Stop<Page> OnPageStop;
		public event Pause<Page> OnPagePause;
		public event Resume<Page> OnPageResume;
		public event Switch<Page> OnPageSwitch;
		public event Add<int, int,int,int,int,int, Evtavo.Public.Net.WebSock.Entity.Media.MediaInfo> OnWidgetAdd;
		public event Traffic OnGetTrafficInfoEvent;
		public event Get OnGetVideoDurationEvent;
		public event GetDel OnGetConfigEvent;
		/// <summary>
		/// These two are public delegate fields, not events, so outside code can invoke them
		/// directly or replace every subscriber with a plain assignment. Like the events, they are
		/// invoked without a null check.
		/// </summary>
		public Clear OnClearPlayCacheEvent;
		public ClearTask OnClearTaskCacheEvent;

		/// <summary>
		/// Tag passed to every Logger call in this class.
		/// </summary>
		private String TAG = "RequestHandler";
        /// <summary>
        /// For example, what = WHAT_CONTROL, action = ACTION_DESTROY and type = PAGE reaches
        /// DestroyPage. An unknown what, or an unknown action under WHAT_CONTROL, logs an error. An
        /// unknown type logs an error in most control actions. Under WHAT_SYS_ADVANCED,
        /// WHAT_MONITOR, ACTION_ADD, ACTION_DELETE and ACTION_CLEAR, unmatched actions or types
        /// break out with no log, and under ACTION_GET an unknown type returns silently. arg is
        /// read in every branch except an unknown what, so it must be non-null.
        /// </summary>
        public void Handle(int sequence, Int16 what, Proto.Arg arg, byte[] body, int sourceAddr)
        {
            //Switch永远只有验证Action和What,然后调用该调用的
            switch (what)
            {
                // Both sys_advanced cases only log and return; for sync play and reboot no method
                // is called and no event is raised.
                case Proto.What.WHAT_SYS_ADVANCED:
                    switch (arg.action)
                    {
                        case Proto.Action.ACTION_SET:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle what is sys_advanced, action is set");
                            switch (arg.type)
                            {
                                case Proto.Type.SYNC_PLAY:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is syncPlay");
                                    return;
                            }
                            break;
                        case Proto.Action.ACTION_GET:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle what is sys_advanced, action is get");
                            switch (arg.type)
                            {
                                case Proto.Type.REBOOT:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is reboot");
                                    return;
                            }
                            break;
                    }
                    break;
                // Only the traffics query is routed here. It carries no body, so GetTrafficsInfo
                // receives just the sequence and the address.
                case Proto.What.WHAT_MONITOR:
                    switch (arg.action)
                    {
                        case Proto.Action.ACTION_GET:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle what is monitor, action is get");
                            switch (arg.type)
                            {
                                case Proto.Type.TRAFFICS:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is traffics");
                                    GetTrafficsInfo(sequence, sourceAddr);
                                    return;
                            }
                            break;
                    }
                    break;
                case Proto.What.WHAT_CONTROL:
                    switch (arg.action)
                    {
                        //上面是Sys相关的暂时用不到

                        case Proto.Action.ACTION_CREATE:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is create");
                            switch (arg.type)
                            {
                                case Proto.Type.PLAYER:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is player");
                                    CreatePlayer(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.TASK:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is task");
                                    CreateTask(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    CreatePage(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.FTYPE_CONTAINER:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is container");
                                    CreateWidgetContainer(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        // Destroy bodies are decoded into id classes (PlayerLoc through
                        // ContainerLoc) rather than full entities, and the events receive only the
                        // ids.
                        case Proto.Action.ACTION_DESTROY:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is destroy");
                            switch (arg.type)
                            {
                                case Proto.Type.PLAYER:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is player");
                                    DestroyPlayer(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.TASK:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is task");
                                    DestroyTask(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    DestroyPage(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.FTYPE_CONTAINER:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is container");
                                    DestroyWidgetContainer(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        case Proto.Action.ACTION_START:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is start");
                            switch (arg.type)
                            {
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    StartPage(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        case Proto.Action.ACTION_STOP:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is stop");
                            switch (arg.type)
                            {
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    StopPage(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        case Proto.Action.ACTION_MODIFY:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is modify");
                            switch (arg.type)
                            {
                                case Proto.Type.TASK:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is task");
                                    ModifyTask(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        case Proto.Action.ACTION_PAUSE:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is pause");
                            switch (arg.type)
                            {
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    PausePage(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        case Proto.Action.ACTION_RESUME:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is resume");
                            switch (arg.type)
                            {
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    ResumePage(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        // A notify on a page is handled as a page switch and raises OnPageSwitch.
                        case Proto.Action.ACTION_NOTIFY:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "handle action is Notify ");
                            switch (arg.type)
                            {
                                case Proto.Type.PAGE:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is page");
                                    SwitchPage(sequence, body, sourceAddr);
                                    return;
                                default:
                                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown type");
                                    return;
                            }
                        // Only FTYPE_MEDIA is handled; any other type breaks out with no log.
                        case Proto.Action.ACTION_ADD:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is add");
                            switch (arg.type)
                            {
                                case Proto.Type.FTYPE_MEDIA:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is media");
                                    AddWidget(sequence, body, sourceAddr);
                                    return;
                            }
                            break;
                        // FILE_INFO leads to a video duration lookup by path. CONFIG ignores the
                        // body. Neither case writes a type-level debug log.
                        case Proto.Action.ACTION_GET:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is get");
                            switch (arg.type)
                            {
                                case Proto.Type.FILE_INFO:
                                    GetVideoDuration(sequence, body, sourceAddr);
                                    return;
                                case Proto.Type.CONFIG:
                                    GetConfig(sequence, body, sourceAddr);
                                    return;
                                default:
                                    return;
                            }
                        // DELETE on a player clears the play cache and reads no body, while CLEAR
                        // on a player decodes a TaskData body to clear a task cache.
                        case Proto.Action.ACTION_DELETE:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is delete");
                            switch (arg.type)
                            {
                                case Proto.Type.PLAYER:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is player");
                                    ClearPlayCache(sequence, sourceAddr);
                                    return;
                            }
                            break;
                        case Proto.Action.ACTION_CLEAR:
                            Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle action is clear");
                            switch (arg.type)
                            {
                                case Proto.Type.PLAYER:
                                    Evtavo.Public.Diagnostic.Logger.Debug(TAG, "Handle Type is player");
                                    ClearTaskCache(sequence, body, sourceAddr);
                                    return;
                            }
                            break;
                        default:
                            Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown action");
                            return;
                    }
                    break;
                default:
                    Evtavo.Public.Diagnostic.Logger.Error(TAG, "unkown what");
                    break;
            }
        }

        /// <summary>
        /// If the body is the JSON literal null, DeserializeObject returns null and the event
        /// receives null. Malformed JSON throws from DeserializeObject, and the exception
        /// propagates out of Handle.
        /// </summary>
        private void CreatePlayer(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Player player = JsonConvert.DeserializeObject<Player>(jsonData);
            Logger.Info(TAG, "player created");
            OnPlayerCreate(sequence, player,sourceAddr);
        }

        private void CreateTask(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Task task = JsonConvert.DeserializeObject<Task>(jsonData);
            Logger.Info(TAG, "task created");
            OnTaskCreate(sequence, task,sourceAddr);
        }

        /// <summary>
        /// Unlike the other create methods, this one reads page.pageId for its log line, so a null
        /// body throws NullReferenceException here before the event is raised.
        /// </summary>
        private void CreatePage(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Page page = JsonConvert.DeserializeObject<Page>(jsonData);
            Logger.Info(TAG, "page created page id is : " + page.pageId);
            OnPageCreate(sequence, page, sourceAddr);
        }

        private void CreateWidgetContainer(int sequence, byte[] buffer,int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            WidgetContainer container = JsonConvert.DeserializeObject<WidgetContainer>(jsonData);
            Logger.Info(TAG, "container created");
            OnWidgetContainerCreate(sequence,container,sourceAddr);
        }

        /// <summary>
        /// PlayerLoc's only constructor takes playerId, so Json.NET fills it by matching the JSON
        /// property to that parameter. For example, {"playerId":3} raises OnPlayerDestroy(sequence,
        /// 3, sourceAddr).
        /// </summary>
        private void DestroyPlayer(int sequence,byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            PlayerLoc player = JsonConvert.DeserializeObject<PlayerLoc>(jsonData);
            Evtavo.Public.Diagnostic.Logger.Info(TAG, "player destroy");
            OnPlayerDestroy(sequence,player.playerId,sourceAddr);
        }

        /// <summary>
        /// Passes the player id and then the task id, matching Destroy&lt;int,int&gt;.
        /// </summary>
        private void DestroyTask(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            TaskLoc task = JsonConvert.DeserializeObject<TaskLoc>(jsonData);
            Logger.Info(TAG, "task destroy");
            OnTaskDestroy(sequence, task.playerId, task.taskId, sourceAddr);
        }

        /// <summary>
        /// The body is read as a LayerLoc, so the third id passed is layerId, and any pageId in the
        /// body is not read. For example, {"playerId":1,"taskId":2,"layerId":3} raises
        /// OnPageDestroy(sequence, 1, 2, 3, sourceAddr).
        /// </summary>
        private void DestroyPage(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            LayerLoc layer = JsonConvert.DeserializeObject<LayerLoc>(jsonData);
            Logger.Info(TAG, "page destroy");
            OnPageDestroy(sequence, layer.playerId,layer.taskId,layer.layerId,sourceAddr);
        }

        /// <summary>
        /// The ids are passed to the event in the order player, task, layer, page, container.
        /// </summary>
        private void DestroyWidgetContainer(int sequence, byte[] buffer, int sourceAddr)
        {
            // For example, {"playerId":1,"taskId":2,"layerId":3,"pageId":4,"containerId":5} raises
            // OnWidgetContainerDestroy(sequence, 1, 2, 3, 4, 5, sourceAddr). ContainerLoc's
            // constructor parameter names give Json.NET the property names to look for.
            string jsonData = Encoding.UTF8.GetString(buffer);
            ContainerLoc container = JsonConvert.DeserializeObject<ContainerLoc>(jsonData);
            Logger.Info(TAG, "container destroy");
            OnWidgetContainerDestroy(sequence, container.playerId,container.taskId,container.layerId,container.pageId,container.containerId,sourceAddr);
        }

        /// <summary>
        /// Decoded the same way as CreateTask; the event receives the full deserialized Task, not a
        /// list of changed fields.
        /// </summary>
        private void ModifyTask(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Task task = JsonConvert.DeserializeObject<Task>(jsonData);
            Logger.Info(TAG, "task modify");
            OnTaskModify(sequence, task,sourceAddr);
        }

        /// <summary>
        /// StartPage, StopPage, PausePage, ResumePage and SwitchPage share one shape: each decodes
        /// a Page from the body and raises its own event with it. They differ only in the log text
        /// and the event raised.
        /// </summary>
        private void StartPage(int sequence, byte[] buffer,int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Page layer = JsonConvert.DeserializeObject<Page>(jsonData);
            Logger.Info(TAG, "page start");
            OnPageStart(sequence, layer,sourceAddr);

        }

        private void StopPage(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Page layer = JsonConvert.DeserializeObject<Page>(jsonData);
            Logger.Info(TAG, "page stop");
            OnPageStop(sequence, layer,sourceAddr);
        }

        private void PausePage(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Page layer = JsonConvert.DeserializeObject<Page>(jsonData);
            Logger.Info(TAG, "page pause");
            OnPagePause(sequence, layer,sourceAddr);
        }

        private void ResumePage(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Page layer = JsonConvert.DeserializeObject<Page>(jsonData);
            Logger.Info(TAG, "page resume");
            OnPageResume(sequence, layer,sourceAddr);
        }

        private void SwitchPage(int sequence, byte[] buffer, int sourceAddr)
        {
            string jsonData = Encoding.UTF8.GetString(buffer);
            Page layer = JsonConvert.DeserializeObject<Page>(jsonData);
            Logger.Info(TAG, "page switch");
            OnPageSwitch(sequence, layer,sourceAddr);
        }
        
        /// <summary>
        /// Parsed with JObject because the widget and its five location ids are siblings in one
        /// object. Any failure is caught and written to Trace: bad JSON, a missing key (the indexer
        /// yields null and ToObject throws), a value that is not an int, a missing subscriber or an
        /// exception thrown by a subscriber. In each case Handle returns normally, and the event
        /// fires only after all six reads succeed.
        /// </summary>
        private void AddWidget(int sequence, byte[] buffer,int sourceAddr)
		{
			try
			{

				string jsonData = Encoding.UTF8.GetString(buffer);
				JObject jsonObject = JObject.Parse(jsonData);
				// For example,
				// {"playerId":1,"taskId":2,"layerId":3,"pageId":4,"containerId":5,"widget":{...}}
				// raises OnWidgetAdd(sequence, 1, 2, 3, 4, 5, media, sourceAddr).
				MediaInfo media = jsonObject["widget"].ToObject<MediaInfo>();
				int playerId = jsonObject["playerId"].ToObject<int>();
				int taskId = jsonObject["taskId"].ToObject<int>();
                int layerId = jsonObject["layerId"].ToObject<int>();
                int pageId = jsonObject["pageId"].ToObject<int>();
                int containerId = jsonObject["containerId"].ToObject<int>();
                OnWidgetAdd(sequence,playerId,taskId,layerId,pageId,containerId ,media,sourceAddr);
			}catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}

        /// <summary>
        /// Only the Path of the decoded VideoPath reaches the event. A body of JSON null makes vp
        /// null, and reading Path then throws.
        /// </summary>
        private void GetVideoDuration(int sequence, byte[] buffer,int sourceAddr)
		{
			string jsonData = System.Text.Encoding.UTF8.GetString(buffer);
			Proto.VideoPath vp = JsonConvert.DeserializeObject<Proto.VideoPath>(jsonData);
			OnGetVideoDurationEvent(sequence, vp.Path, sourceAddr);
		}

        /// <summary>
        /// The body is ignored; the event receives only the sequence and the address.
        /// </summary>
        private void GetConfig(int sequence,byte[] buffer, int sourceAddr)
		{
			OnGetConfigEvent(sequence,sourceAddr);
		}

        private void ClearPlayCache(int sequence, int sourceAddr)
		{
			OnClearPlayCacheEvent(sequence, sourceAddr);
		}

        /// <summary>
        /// The decoded TaskData is passed whole to OnClearTaskCacheEvent.
        /// </summary>
        private void ClearTaskCache(int seuqence, byte[] buffer, int sourceAddr)
		{
			string jsonData = Encoding.UTF8.GetString(buffer);
			TaskData taskData = JsonConvert.DeserializeObject<TaskData>(jsonData);
			OnClearTaskCacheEvent(seuqence, taskData, sourceAddr);
		}

		/// <summary>
		/// Wrapped in try/catch, so a missing or failing subscriber is written to Trace instead of
		/// escaping Handle.
		/// </summary>
		private void GetTrafficsInfo(int sequence, int sourceAddr)
		{
			try
			{
				OnGetTrafficInfoEvent(sequence, sourceAddr);
			}catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}
    }


    /// <summary>
    /// Root of a chain of id classes in which each adds the next id down: PlayerLoc, TaskLoc,
    /// LayerLoc, PageLoc, ContainerLoc. Each has only a constructor that takes all of its ids, so
    /// Json.NET builds them by matching JSON property names to the constructor parameter names.
    /// </summary>
    public class PlayerLoc{
        public int playerId;
		public PlayerLoc(int playerId)
		{
			this.playerId = playerId;
		}
    }

	public class TaskLoc : PlayerLoc
	{
		public int taskId;
		public TaskLoc(int playerId,int taskId) : base(playerId)
		{
			this.taskId = taskId;
		}
	}

	public class LayerLoc : TaskLoc
	{
		public int layerId;
		public LayerLoc(int playerId,int taskId,int layerId):base(playerId,taskId)
		{
			this.layerId = layerId;
		}
	}

    /// <summary>
    /// The handler never deserializes this class directly; it is the base that gives ContainerLoc
    /// its pageId.
    /// </summary>
    public class PageLoc : LayerLoc
    {
        public int pageId;
        public PageLoc(int playerId, int taskId, int layerId, int pageId) : base(playerId, taskId, layerId)
        {
            this.pageId = pageId;
        }
    }

    public class ContainerLoc : PageLoc
    {
        public int containerId;
        public ContainerLoc(int playerId, int taskId, int layerId, int pageId, int containerId) : base(playerId, taskId, layerId, pageId)
        {
            this.containerId = containerId;
        }
    }
}
