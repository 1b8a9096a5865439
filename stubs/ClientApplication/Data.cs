// Stand-in for the video client application's data types (the host program is not rebuilt):
// cameras, views and the camera view item.
using System;

namespace VideoOS.RemoteClient.Application.Data.ContentTypes
{
    public class CameraContentType
    {
        /// <summary>
        /// A view item that shows one camera.
        /// </summary>
        public class CameraViewItem
        {
            public Guid CameraId { get; set; }
        }
    }
}

namespace VideoOS.RemoteClient.Application.Data.Configuration
{
    public class View
    {
        public string FullDisplayName { get; set; }
        public string Shortcut { get; set; }
    }
}

namespace VideoOS.Shared.ServerAPI
{
    public class Camera
    {
        public Guid DeviceId { get; set; }
        public string Name { get; set; }
        public string Shortcut { get; set; }
    }
}
