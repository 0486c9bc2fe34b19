using System;
using System.Collections.Generic;
using System.Xml;

namespace Evtavo.Platform.BLL.MediaDataBLL.RSS
{
    /// <summary>
    /// 一条 RSS：标题、发布时间、正文
    /// </summary>
    public class RssXml
    {
        public string Title { get; set; }
        public string PubDate { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// 读 RSS 源（RSS 2.0 的 channel/item）供编辑器预览
    /// </summary>
    public class RSSManager
    {
        /// <summary>
        /// 下载并解析 url 的 RSS，条目依次加入 items；取不到或不是 RSS 时返回 false
        /// </summary>
        public bool GetRssXmlDoc(string url, List<RssXml> items)
        {
            try
            {
                var doc = new XmlDocument();
                // Load fetches the URL itself. Network and XML errors both end in the catch and
                // return false.
                doc.Load(url);
                // "//item" matches item elements at any depth, not only under channel.
                XmlNodeList nodes = doc.SelectNodes("//item");
                // A feed with no items counts as a failure and adds nothing.
                if (nodes == null || nodes.Count == 0)
                {
                    return false;
                }
                // Entries are appended, so anything already in items is kept.
                foreach (XmlNode node in nodes)
                {
                    items.Add(new RssXml()
                    {
                        Title = node["title"]?.InnerText,
                        PubDate = node["pubDate"]?.InnerText,
                        Description = node["description"]?.InnerText
                    });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
