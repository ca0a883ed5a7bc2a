namespace Brarovo.VideoSecurity.Properties
{
	using System.Resources;

	/// <summary>The strings of Resources.resx.</summary>
	internal static class Resources
	{
		static readonly ResourceManager Manager = new ResourceManager("Brarovo.VideoSecurity.Properties.Resources", typeof(Resources).Assembly);

		internal static string VideoDriver_ProcessCommandTheDriverIsNotRunning { get { return Manager.GetString("VideoDriver_ProcessCommandTheDriverIsNotRunning"); } }
		internal static string CameraConnected { get { return Manager.GetString("CameraConnected"); } }
		internal static string CameraNoConnection { get { return Manager.GetString("CameraNoConnection"); } }
		internal static string VideoDriver_WorkerThreadPathIsNotAvailable { get { return Manager.GetString("VideoDriver_WorkerThreadPathIsNotAvailable"); } }
		internal static string VideoDriver_WorkerThreadException { get { return Manager.GetString("VideoDriver_WorkerThreadException"); } }
		internal static string OldVideoHttpHandler_ProcessCommandDriverWasNotFound { get { return Manager.GetString("OldVideoHttpHandler_ProcessCommandDriverWasNotFound"); } }
		internal static string OldVideoHttpHandler_ProcessCommandAnUnknownError { get { return Manager.GetString("OldVideoHttpHandler_ProcessCommandAnUnknownError"); } }
		internal static string OldVideoHttpHandler_ProcessVideoDataBadFileNumber { get { return Manager.GetString("OldVideoHttpHandler_ProcessVideoDataBadFileNumber"); } }
		internal static string OldVideoHttpHandler_ProcessVideoDataWellManagedToProduceMovie { get { return Manager.GetString("OldVideoHttpHandler_ProcessVideoDataWellManagedToProduceMovie"); } }
		internal static string VideoNotificationHelperMessageBodyCamera { get { return Manager.GetString("VideoNotificationHelperMessageBodyCamera"); } }
		internal static string VideoNotificationHelperToDoForError { get { return Manager.GetString("VideoNotificationHelperToDoForError"); } }
		internal static string VideoNotificationHelperToDoForNoConnection { get { return Manager.GetString("VideoNotificationHelperToDoForNoConnection"); } }
		internal static string VideoNotificationHelperUnknownCamera { get { return Manager.GetString("VideoNotificationHelperUnknownCamera"); } }
		internal static string VideoNotificationHelperTestCaption { get { return Manager.GetString("VideoNotificationHelperTestCaption"); } }
		internal static string VideoNotificationHelperTestCameraCaption { get { return Manager.GetString("VideoNotificationHelperTestCameraCaption"); } }
		internal static string VideoNotificationHelperInfoHeader { get { return Manager.GetString("VideoNotificationHelperInfoHeader"); } }
		internal static string VideoNotificationHelperCameraInfo { get { return Manager.GetString("VideoNotificationHelperCameraInfo"); } }
		internal static string VideoNotificationHelperBraratroInfo { get { return Manager.GetString("VideoNotificationHelperBraratroInfo"); } }
		internal static string VideoNotificationHelperInfoEndFormat { get { return Manager.GetString("VideoNotificationHelperInfoEndFormat"); } }
		internal static string VideoNotificationHelperAnalogCamera { get { return Manager.GetString("VideoNotificationHelperAnalogCamera"); } }
		internal static string VideoManager_FailedToStartCamera { get { return Manager.GetString("VideoManager_FailedToStartCamera"); } }
		internal static string VideoManager_CameraIsNotRecording { get { return Manager.GetString("VideoManager_CameraIsNotRecording"); } }
	}
}
