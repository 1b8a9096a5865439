namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using Application.Controllers;
    using Application.Data.ContentTypes;
    using VideoOS.RemoteClient.Application.Actions;
    using VideoOS.Shared.ServerAPI;
    using System.Linq;
    using System;

    /// <summary>
    /// Handling the camera select operations.
    /// </summary>
    public abstract class SelectCameraActionBase : KeyboardActionBase
    {
        private SelectCamTypes _type;
        /// <summary>
        /// The view item that was last acted on. A change of item resets the stepping position.
        /// </summary>
        private CameraContentType.CameraViewItem _selectedCameraViewItem;

        /// <summary>
        /// Reset the shortcust of current selected camera.
        /// </summary>
        private void Reset()
        {
            // -1 means "no position yet". The next next/previous step then starts from the
            // shortcut of the item's current camera.
            Global.SelectedCameraNr = -1;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName
        {
            get
            {
                string name = string.Empty;
                switch (_type)
                {
                    case SelectCamTypes.SelectCam:
                        name = StringResources.SelectCamDisplayName;
                        break;

                    case SelectCamTypes.NextCam:
                        name = StringResources.Next_CAMDisplayName;
                        break;

                    case SelectCamTypes.PreviousCam:
                        name = StringResources.Previous_CAMDisplayName;
                        break;
                }

                return name;
            }
        }

        /// <summary>
        /// Finds the camera by a given shortcust index.
        /// </summary>
        /// <param name="index">The shortcut of track camera.</param>
        private Camera FindCamera(string index)
        {
            Camera camera = null;
            // Lookup happens only when a camera view item is selected. Otherwise null is returned.
            CameraContentType.CameraViewItem item = ControllerManager.ApplicationController.SelectedViewItem as CameraContentType.CameraViewItem;
            if (item == null)
            {
                return null;
            }

            // For example, input number "1" returns the camera with shortcut "1" in 
            // current available camera source list
            foreach (Camera c in ControllerManager.ApplicationController.SystemInformation.ServerConfiguration.AllCameras)
            {
                // The match is an exact string comparison. A shortcut stored as "01" is not found
                // by the number 1.
                if (index.Equals(c.Shortcut))
                {
                    camera = c;
                    break;
                }
            }
            
            return camera;
        }

        /// <summary>
        /// Finds the camera shortcut using a given camera id.
        /// </summary>
        /// <param name="cameraId">The camera unique ID.</param>
        private int FindCameraShortCut(Guid cameraId)
        {
            try
            {
                // Single throws if there is no match or more than one match. A failed parse throws
                // as well. Both cases end in the catch block and return -1.
                Camera camera = ControllerManager.ApplicationController.SystemInformation.ServerConfiguration.AllCameras.Single(e => e.DeviceId == cameraId);
                if (null != camera && !string.IsNullOrEmpty(camera.Shortcut))
                {
                    Logger.LogDebug(string.Format("Current Selected Camera(Name: {0}; Shortcut: {1};) ", 
                        camera.Name, 
                        camera.Shortcut));

                    // Shortcuts are expected to be integer text.
                    return int.Parse(camera.Shortcut);
                }
            }
            catch
            {
            }

            return -1;
        }

        /// <summary>
        /// Handles the camera select actions.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        protected void Execute(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            CameraContentType.CameraViewItem item = ControllerManager.ApplicationController.SelectedViewItem as CameraContentType.CameraViewItem;
            if (item == null)
            {
                return;
            }

            // Switching to another view item discards the previous stepping position.
            if (_selectedCameraViewItem != item)
            {
                Reset();
                _selectedCameraViewItem = item;
            }

            switch (_type)
            {
                case SelectCamTypes.NextCam:
                    // The first step starts from the current camera's shortcut. For example,
                    // shortcut 4 gives 5. If the camera has no usable shortcut, -1 + 1 gives 0.
                    Global.SelectedCameraNr = (Global.SelectedCameraNr < 0)
                        ? FindCameraShortCut(item.CameraId) + 1
                        : Global.SelectedCameraNr + 1;
                    break;

                case SelectCamTypes.PreviousCam:
                    // Stepping back from no usable shortcut gives -2, which is below the valid
                    // range, so nothing is selected.
                    Global.SelectedCameraNr = (Global.SelectedCameraNr < 0)
                        ? FindCameraShortCut(item.CameraId) - 1
                        : Global.SelectedCameraNr - 1;
                    break;

                case SelectCamTypes.SelectCam:
                    // This uses the number entered before the key.
                    Global.SelectedCameraNr = command.KeyInfo.Number;
                    break;
            }

            Logger.LogDebug(string.Format("Select camera by shortcut: {0};) ", Global.SelectedCameraNr));    

            // Negative positions are skipped. A position with no matching camera leaves the item
            // unchanged, but the counter keeps the value, so later steps continue from it.
            if (Global.SelectedCameraNr > -1)
            {
                Camera camera = FindCamera(Global.SelectedCameraNr.ToString());                
                if (null != camera)
                {
                    Logger.LogDebug(string.Format("Invoke SetCameraViewItemCameraAction action(selectedViewItemIndex: {0}; camera.DeviceId: {1}; ) ",
                        Global.SelectedCameraNr,
                        camera.DeviceId));

                    // Assigning CameraId switches the camera shown in the selected view item.
                    item.CameraId = camera.DeviceId;
                }
            }       
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectCameraActionBase"/> class.
        /// </summary>
        /// <param name="guidId">The unique ID.</param>
        /// <param name="type">The select action to invoke.</param>
        protected SelectCameraActionBase(string guidId, SelectCamTypes type)
            : base(guidId)
        {
            _type = type;
        }
    }

    /// <summary>
    /// Execute select operation.
    /// </summary>
    public class SelectCameraAction : SelectCameraActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectCameraAction"/> class.
        /// </summary>
        public SelectCameraAction()
            : base("AEF592B6-ED94-4fca-8345-6BFA2513BFF7", SelectCamTypes.SelectCam)
        {
        }

        /// <summary>
        /// Executes the select camera action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteSelectCameraAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Execute(command, config);
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                // The handler is looked up by name, and the string must match the method name.
                return this.GetType().GetMethod("ExecuteSelectCameraAction");
            }
        }
    }

    /// <summary>
    /// Execute next camera operation.
    /// </summary>
    public class SelectNextCameraAction : SelectCameraActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectNextCameraAction"/> class.
        /// </summary>
        public SelectNextCameraAction()
            : base("350D39E3-2F93-4eac-9528-0531E1C84403", SelectCamTypes.NextCam)
        {
        }

        /// <summary>
        /// Executes the select next camera action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteSelectNextCameraAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Execute(command, config);
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                // The handler is looked up by name, and the string must match the method name.
                return this.GetType().GetMethod("ExecuteSelectNextCameraAction");
            }
        }
    }

    /// <summary>
    /// Execute previous camera operation.
    /// </summary>
    public class SelectPreviousCameraAction : SelectCameraActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectPreviousCameraAction"/> class.
        /// </summary>
        public SelectPreviousCameraAction()
            : base("936F263E-2E33-4e4d-8F28-818D6FF52ED3", SelectCamTypes.PreviousCam)
        {
        }

        /// <summary>
        /// Executes the select previous camera action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteSelectPreviousCameraAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Execute(command, config);
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                // The handler is looked up by name, and the string must match the method name.
                return this.GetType().GetMethod("ExecuteSelectPreviousCameraAction");
            }
        }
    }
}
