/*
 * Turns an ad server response into a WebAdInfo, either by JSON deserialization or by scraping
 * anchor tags from HTML.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;

namespace com.norriria.fenlera.webview
{
    class WelletecAdMsgParser
    {
        public static string partten = "<a (?<link>.*?)>(?<imgur>.*?)</a>";
        public static string parttenLink = "href=\"(?<link>.*?)\"";
        public static string parttenImgur = "src=\"(?<imgur>.*?)\">";

        /// <summary>
        /// Any text that does not begin with an opening brace, including text with leading
        /// whitespace, yields an empty listing, which SimpleWebview treats as failure.
        /// </summary>
        public static SimpleWebview.WebAdInfo ParseJson(string msg)
        {
            var jsonData = new SimpleWebview.WebAdInfo();
            if (msg.StartsWith("{"))
            {
                jsonData = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(msg);
            }
            return jsonData;
        }

        /// <summary>
        /// Line breaks are removed first so that anchors split across lines still match, since the
        /// dot in these patterns does not match a newline. An anchor is kept only if it has both an
        /// href and an img src ending in a quote followed by a closing bracket, and the image path
        /// gets the server host prefixed.
        /// </summary>
        public static SimpleWebview.WebAdInfo ParseHtml(string msg)
        {
            var webAdInfo = new SimpleWebview.WebAdInfo();
            msg = msg.Replace("\r", "");
            msg = msg.Replace("\n", "");
            for (var m = Regex.Match(msg, partten); m.Success; m = m.NextMatch())
            {
                var link = m.Groups["link"].Value;
                var item = new SimpleWebview.WebAdInfo.AdItem();
                var linkMatch = Regex.Match(link, parttenLink);
                var linkValue = linkMatch.Groups["link"].Value;
                var imgur = m.Groups["imgur"].Value;
                var imgurMatch = Regex.Match(imgur, parttenImgur);
                var imgurValue = imgurMatch.Groups["imgur"].Value;
                if (!string.IsNullOrEmpty(linkValue) && !string.IsNullOrEmpty(imgurValue))
                {
                    item.Link = linkValue;
                    item.Image = "https://www.adserver.example" + imgurValue;
                    webAdInfo.Items.Add(item);
                }
            }

            return webAdInfo;
        }
    }
}
