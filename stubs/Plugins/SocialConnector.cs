// Stand-in for the Anchan828 SocialConnector plugin (the platform share sheet): Share prints what it was given.
using UnityEngine;

namespace Anchan828
{
    public static class SocialConnector
    {
        public static void Share(string text, string url = null, string textureUrl = null)
        {
            EngineHost.Out.WriteLine("share: text=" + text + " url=" + url + " image=" + textureUrl);
        }
    }
}
