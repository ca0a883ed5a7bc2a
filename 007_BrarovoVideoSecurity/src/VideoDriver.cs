/*
 * Runs one camera's recording on a dedicated STA worker thread that drains a locked command queue.
 * Public calls and a one-minute watchdog timer only enqueue commands through ProcessCommand. The
 * worker creates the camera driver, starts saving to the storage path, rotates files after a
 * configured number of healthy ticks, and restarts or postpones restarts when ticks, camera events
 * or exceptions report trouble. errorCounter, postponeTimeout and timerCount are shared by these
 * paths and decide between an immediate restart, a delayed restart and a stop. Start, file-change
 * and cleanup steps that touch storage run under a lock shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Brarovo.VideoUtils;
using log4net;
using Brarovo.VideoUtils.Protocol;
using Brarovo.VideoSecurity.VideoStorage;
using Brarovo.VideoSecurity.Notification;
using Brarovo.VideoUtils.DirectShow;
using Brarovo.VideoSecurity.AgentC;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Text;
using System.Net;
using System.IO;

namespace Brarovo.VideoSecurity
{
	/// <summary>
	/// Per-camera controller passed by reference across remoting boundaries. Setup or Start
	/// supplies the settings, and the worker thread starts on the first StartDriver command.
	/// </summary>
	class VideoDriver : MarshalByRefObject, IVideoDriver
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof (VideoDriver));

		/// <summary>
		/// Static, so this one lock orders the storage-changing steps of every driver in the
		/// process. Waits for it are capped by maxStartTime.
		/// </summary>
		static readonly object ChangeFileLock = new object();

		/// <summary>
		/// Pending work for the worker thread. Every access happens under lock(commands), including
		/// enqueues the worker makes while draining, which Monitor reentrancy allows.
		/// </summary>
		private readonly Queue<DriverCommand> commands = new Queue<DriverCommand>();
		/// <summary>
		/// Wakes the worker. It is reset after each command, but the worker's inner loop keeps
		/// draining while Count is above zero, so commands queued in the meantime are still
		/// processed.
		/// </summary>
		private readonly ManualResetEvent commandEvent = new ManualResetEvent(false);
		private Thread thread = null;
		private readonly string id;
		private DeviceSettings cameraSettings = null;
		private ICameraDriver driver = null;

		/// <summary>
		/// Number of healthy watchdog ticks per video file. On start it is replaced by
		/// FileSaveTime, with a minimum of 1.
		/// </summary>
		private int changeFileCounter = 30;

		/// <summary>
		/// Healthy ticks since the current file began. Zero also marks the first tick after a start
		/// or restart, and that tick skips the camera reboot.
		/// </summary>
		private int timerCount = 0;
		//компонент таймера для контроля работоспособности программной части слежения
		private Timer timer = null;
		private string cameraName;
		/// <summary>
		/// Consecutive failures. Once this exceeds errorMaxNoTimeout (3), failures lead to delayed
		/// restarts instead of immediate ones. It is reset by a healthy tick and by Start.
		/// </summary>
		private int errorCounter = 0;
		private const int errorMaxNoTimeout = 3;
		/// <summary>
		/// Number of ticks to skip, set by WaitForRestartDriver. It goes negative while the camera
		/// stays unreachable, and once it is below -1 each disconnected tick adds to errorCounter.
		/// </summary>
		private int postponeTimeout = 0;
		private const int postponeTimeoutMax = 15;

		public event Brarovo.VideoUtils.ErrorEventHandler ErrorEvent;

		// дата и время последней обработанной команды таймера
		public DateTime LastProcessedTimer { get; private set; }

		// максимальное время ожидания начала сохранения файла каким-либо драйвером,
		// если оно не закончится, все драйвера будут перезапущены
		private readonly TimeSpan maxStartTime = TimeSpan.FromMinutes(1);

		private ICameraUtils cameraUtils = null;
		/// <summary>
		/// Time of the last reboot request, used to allow at most one reboot per 15 minutes.
		/// </summary>
		private DateTime? lastRebootCamera = null;
		/// <summary>
		/// When this counter is a multiple of try2LogCountMax (30), repeated messages are logged at
		/// Info, otherwise at Debug. During a long outage that gives about one Info line in thirty
		/// restart checks.
		/// </summary>
		private uint try2LogCount = 0;
		private const uint try2LogCountMax = 30;

		public VideoDriver(string id)
		{
			// Stored in lower case. GetId parses it as a Guid, and CameraNewFileEvent hands it to
			// storage in upper case.
			this.id = id.ToLower();
		}

		public string Id
		{
			get { return id; }
		}

		public Guid GetId()
		{
			return new Guid(id);
		}

		public DeviceSettings GetSettings()
		{
			return cameraSettings;
		}

		// драйвер был остановлен?
		public bool DriverStopped { get; private set; }

		public void Stop()
		{
			// Goes through ProcessCommand. With no worker thread the stop runs inline; otherwise
			// the worker handles StopDriver and exits, and Join waits up to 10 seconds before
			// aborting the thread.
			DriverCommand dc = new DriverCommand(DriverCommandType.StopDriver, null);
			ProcessCommand(dc);
			if(thread != null)
			{
				if(!thread.Join(10000))
				{
					Log.Error("Failed to stop videoDriver thread: " + cameraName);
					thread.Abort();
				}
				thread = null;
			}
			StopTimer();
			DriverStopped = true;            
			Log.Info("VideoDriver thread stopped");
		}

		private void StopTimer()
		{
			if(timer != null)
			{                
				timer.Stop();
			}
			timer = null;
		}

		public void Setup(DeviceSettings configs)
		{
			cameraSettings = configs;
		}

		public void Start()
		{
			this.errorCounter = 0;
			DriverCommand dc = new DriverCommand(DriverCommandType.StartDriver, cameraSettings);
			ProcessCommand(dc);
		}

		public void ChangeFile()
		{
			DriverCommand dc = new DriverCommand(DriverCommandType.ChangeFile, null);
			ProcessCommand(dc);
		}

		public long GetEncodingTime(string fileName)
		{
			long result;
			// A positive driver value is taken as the encoding time. Zero or a negative value
			// falls back to the file's duration read through DirectShow.
			var res = this.driver.GetEncodingTime(fileName);
			if(res > 0)
				result = (long)res;
			else
				result = IPCameraUtils.GetDurationDirectShow(fileName);
			return result;
		}

		public void ProcessCommand(DriverCommand command)
		{
			// Deciding whether to start the thread under the queue lock keeps two concurrent
			// StartDriver calls from creating two workers. Callers block while the worker runs a
			// command, because the worker holds the same lock.
			lock(commands)
			{
				if(command.Type != DriverCommandType.DriverTimer)
				{
					Log.Info("ProcessCommand: " + command + ", thread=" + (this.thread != null ? this.thread.Name : "null"));
				}
				// если не запущен рабочий тред, но пришла команда старта - запускаем тред
				if(this.thread == null)
				{
					if(command.Type == DriverCommandType.StartDriver)
					{
						// Leftover commands from an earlier run are discarded, so the new worker
						// begins with this StartDriver.
						this.commands.Clear();
						this.cameraSettings = command.Parametr as DeviceSettings;

						this.thread = new Thread(this.WorkerThread);
						// The driver is created and used on this thread, so the thread runs in an
						// STA apartment.
						this.thread.SetApartmentState(ApartmentState.STA);

						if(command.Parametr is IPCameraSettings)
						{
							IPCameraSettings p = command.Parametr as IPCameraSettings;
							this.thread.Name = p.DriverName + ": " + p.CameraIP;
							this.cameraName = p.CameraIP;
						}
						else if(command.Parametr is VideoDriverSettings)
						{
							var s = command.Parametr as VideoDriverSettings;
							// Device paths are cut to 25 characters for the thread name; a
							// 40-character path keeps only its first 25.
							this.thread.Name = "Analog: " + (s.DevicePath.Length < 25 ? s.DevicePath : s.DevicePath.Substring(0, 25));
							this.cameraName = s.DevicePath;
						}

						this.thread.Start();
					}
					else if(command.Type == DriverCommandType.StopDriver)
					{
						// Stopping an idle driver closes any leftover driver inline, without
						// queuing and without the final log-counter reset.
						this.ProcessStopDriver(false);
						return;
					}
					else
					{
						// Any other command while no worker is running is rejected with an
						// exception.
						throw new Exception(Properties.Resources.VideoDriver_ProcessCommandTheDriverIsNotRunning + command);
					}
				}
				this.commands.Enqueue(command);
				this.commandEvent.Set();
			}
		}

		private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				// Runs on a timer thread and only posts a DriverTimer command. Failures, such as
				// the rejection after the worker stopped, are logged instead of thrown into the
				// timer.
				DriverCommand dc = new DriverCommand(DriverCommandType.DriverTimer, null);
				this.ProcessCommand(dc);
			}
			catch(Exception err)
			{
				Log.Error("Failed in timer_Elapsed", err);
			}
		}

		Boolean IsConnected(ConnectionHelper.LogLevel logging, Boolean updateStatus = false)
		{
			// Non-IP devices have no network check and count as connected. A null check result
			// counts as not connected but raises no status event.
			IPCameraSettings ipSettings = (this.cameraSettings as IPCameraSettings);

			if(ipSettings == null)
				return true;

			Boolean? result = ConnectionHelper.IsConnected(ipSettings, logging);

			if(result != null && updateStatus && this.ErrorEvent != null)
			{
				string cameraIP = string.Empty;
				if(ipSettings != null)
				{
					cameraIP = ipSettings.CameraIP;
				}

				this.ErrorEvent(new Guid(this.cameraSettings.Id), new ErrorArg(
				(bool)result ? Brarovo.VideoSecurity.Properties.Resources.CameraConnected
						: string.Format(Brarovo.VideoSecurity.Properties.Resources.CameraNoConnection, cameraIP),
				ErrorArg.ErrorActionEnum.None
				));
			}

			return result ?? false;
		}

		private void DoCameraRebootIfCan()
		{
			if(this.cameraSettings is IPCameraSettings)
			{
				IPCameraSettings cameraSettings = (IPCameraSettings)this.cameraSettings;

				if(IPCameraFactory.CanRestart(cameraSettings))
				{
					//для обычных камер: ubiquiti, dlink, jvc, ionic - перезапускалка реализована не для всех
					//для ActiveCamera: axis - перезапускалка реализована и на timestamp
					// и по этому timestamp может быть недоступен, но работать...

					var cameraIsConnected = true;   // по умолчанию считаем, что камера соединена и "перезапускается"
					// Info logging is used only when try2LogCount is a multiple of 30.
					Boolean logIn2Info = try2LogCount % try2LogCountMax == 0;

					if(lastRebootCamera != null)
					{
						// A reboot within the last 15 minutes blocks another one; a reboot 10
						// minutes ago skips, while one 16 minutes ago allows a new reboot.
						if((DateTime.Now - (DateTime)lastRebootCamera).TotalMinutes < 15)
						{
							if(logIn2Info)
							{
								Log.Info("Skip reboot, lastRebootCamera: " + lastRebootCamera);
							}
							else
							{
								Log.Debug("Skip reboot, lastRebootCamera: " + lastRebootCamera);
							}
							cameraIsConnected = false;
						}
					}

					var isConnected = ConnectionHelper.IsConnected(cameraSettings, logIn2Info ? ConnectionHelper.LogLevel.Info : ConnectionHelper.LogLevel.Debug);
					// Only an explicit false ping result blocks the reboot. A null result leaves
					// the decision to the 15-minute rule.
					if(isConnected != null && !(bool)isConnected)
					{
						// камера не соединена прерываем попытку ее перезагрузить - запишем в лог.
						cameraIsConnected = false;
						if(logIn2Info)
						{
							Log.Info("Skip reboot: no ping");
						}
						else
						{
							Log.Debug("Skip reboot: no ping");
						}
					}

					if(cameraIsConnected)
					{
						// The time is recorded before the restart call, so even a failed restart
						// starts the 15-minute wait.
						lastRebootCamera = DateTime.Now;

						string rebootResult = IPCameraFactory.DoRestart(cameraSettings, ref cameraUtils);

						Log.Info("Result: " + rebootResult);
						StringBuilder emailMessage = new StringBuilder("Restart: ");
						emailMessage.AppendLine(cameraSettings.CameraIP);
						emailMessage.Append(rebootResult);
						VideoNotificationHelper.SendAdminMessageByEMail(this.GetId(), emailMessage.ToString(), "!Restart ");

						// The camera clock is synchronized right after a reboot request.
						this.DoSynchronizeTime();
					}
				}
			}
		}

		// после создания/перезапуска драйвера/перезагрузки камеры синхронизируем время.
		private void DoSynchronizeTime()
		{
			try
			{
				// Runs only when an accuracy is configured and the IP camera model supports time
				// synchronization.
				if(Config.Instance.SynchronizeAccuracyTime != null && cameraSettings is IPCameraSettings
					&& IPCameraFactory.CanSynchronizeTime((IPCameraSettings)cameraSettings))
				{
					IPCameraFactory.DoSynchronizeTime((IPCameraSettings)cameraSettings, 
						(double)Config.Instance.SynchronizeAccuracyTime, ref cameraUtils);
				}
			}
			catch(WebException)
			{
				// Web errors propagate so the worker's WebException handler can count them and
				// restart or stop. Other failures are only logged.
				throw;
			}
			catch(Exception e)
			{
				Log.Error("Failed to synchronize time", e);
			}
		}

		private ICameraDriver CreateDriver(DeviceSettings settings)
		{
			if(settings is IPCameraSettings)
			{
				IPCameraSettings ipSettings = settings as IPCameraSettings;
				// Settings are upgraded before the factory chooses a camera class.
				ipSettings.Upgrade();
				driver = IPCameraFactory.Create(ipSettings);
				Log.Info("Created camera: " + driver.GetType().FullName);
				((IIPCamera)driver).Init(ipSettings);
			}
			else if(settings is VideoDriverSettings)
			{
				VideoDriverSettings driverSettings = settings as VideoDriverSettings;
				if(driverSettings.UseDirectShowToCapture)
				{
					driver = new DirectShowCaptureDevice();
					((DirectShowCaptureDevice)driver).Init(driverSettings);
				}
				else
				{
					driver = new WMEDevice();
					((WMEDevice)driver).Init(driverSettings);
				}
			}
			// Attached here and detached in CloseDriver, so each created driver reports errors and
			// new files to this instance only while it is current.
			driver.ErrorEvent += this.CameraErrorEvent;
			driver.NewFileEvent += this.CameraNewFileEvent;
			return driver;
		}

		void CloseDriver(bool hideException)
		{
			Log.Debug("CloseDriver entered");
			try
			{
				if(driver != null)
				{
					// Handlers are removed first, so shutdown errors from the old driver do not
					// trigger restarts. The current file is closed in storage before the driver
					// itself is closed.
					driver.ErrorEvent -= this.CameraErrorEvent;
					driver.NewFileEvent -= this.CameraNewFileEvent;
					driver.StopSaveFile();
					Storage.Instance.CloseCurrentFile(id, this);
					driver.Close();
				}
			}
			catch(Exception err)
			{
				// With hideException the failure is logged and shutdown goes on. In every case the
				// field is cleared in finally, so a new driver can be created.
				if(hideException)
				{
					Log.Error("Failed to stop device " + id + ", error: " + err.Message, err);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				driver = null;
			}
		}

		//инициализация компоненты таймера для контроля работоспособности программной части записи
		//в случае если драйвер не отвечает необходимо поднять этот драйвер
		private void InitWatchDogTimer()
		{
			timerCount = 0;
			timer = new System.Timers.Timer();

			// One tick per minute. changeFileCounter and the 10-minute check in IsDriverWorked are
			// both counted in these ticks.
			timer.Interval = 60 * 1000;
			timer.Elapsed += new ElapsedEventHandler(this.TimerElapsed);
			timer.Start();
			// A fresh timestamp keeps IsDriverWorked from reporting a stall right after start.
			LastProcessedTimer = DateTime.Now;
		}

		void CheckNeadDeleteTmpDir(ICameraDriver cameraDriver)
		{
			OperatingSystem os = Environment.OSVersion;
			// DeleteTmpDir is a nullable flag. False disables the cleanup, true enables it, and
			// null enables it only for a DLink2121 on Windows NT major version 6, then saves true
			// to the config.
			if(Config.Instance.DeleteTmpDir == false)
			{
				Log.Info("DeleteTmpDir = false");
				return;
			}

			// Once any driver has set the directory, later starts skip this check.
			if(Storage.Instance.DirToDelete != null)
			{
				return;
			}

			// DeleteTmpDir == null ставим по умолчанию для камер DLink2121 and Windows 7
			if(Config.Instance.DeleteTmpDir == true 
				|| (driver is DLink2121 && os.Platform == PlatformID.Win32NT && os.Version.Major == 6))
			{
				if(Config.Instance.DeleteTmpDir == null)
				{
					Config.Instance.DeleteTmpDir = true;
					Config.Save();
				}

				// ставим директорию что бы ее не создавать и не удалять, каждый раз для запуска драйвера
				Storage.Instance.DirToDelete = Path.GetTempPath();
				Log.Info("Set DirToDelete=" + Storage.Instance.DirToDelete);
			}
		}

		private void WorkerThread()
		{
			while(true)
			{
				// Sleeps until ProcessCommand sets the event, then drains the whole queue under
				// the lock.
				this.commandEvent.WaitOne(-1);
				lock(this.commands)
				{
					while(this.commands.Count > 0)
					{
						DriverCommand command = this.commands.Dequeue();
						try
						{
							if(command.Type != DriverCommandType.DriverTimer)
							{
								if(try2LogCount % try2LogCountMax == 0)
								{
									Log.InfoFormat("Process command: {0}, for driver: {1}", command.Type, this.id);
								}
								else
								{
									Log.DebugFormat("Process command: {0}, for driver: {1}", command.Type, this.id);
								}
							}
							switch(command.Type)
							{
								case DriverCommandType.StartDriver:
									// The start runs under the shared file lock, so it cannot
									// overlap another driver's file change or cleanup.
									this.CallInChangeFileLock(() =>
									{
										this.ProcessStartDriver(command);
									});
									break;

								// =============================================================
								case DriverCommandType.StopDriver:
									this.ProcessStopDriver(true);
									// Returning ends the worker thread after finally has signalled
									// this command's event. Any remaining commands were cleared by
									// ProcessStopDriver.
									return;

								// =============================================================
								case DriverCommandType.ChangeFile:
									this.CallInChangeFileLock(this.ProcessChangeFile);
									break;

								// =============================================================
								case DriverCommandType.WaitForRestartDriver:    // ждем перезапуска
									if(timer != null)
									{
										this.timer.Stop();
									}
									// The delay grows with failures past the threshold and is
									// capped at 15 ticks. errorCounter 5 gives 2 skipped ticks and
									// 20 gives 15, while Abs also gives 2 for errorCounter 1.
									this.postponeTimeout = Math.Min(Math.Abs(errorCounter - errorMaxNoTimeout), postponeTimeoutMax);
									this.timerCount = 0;
									this.StartWatchTimer();
									break;

								// =============================================================
								case DriverCommandType.RestartDriver:   // перезапускаем ...
									{
										if(this.cameraSettings is IPCameraSettings)
										{
											(this.cameraSettings as IPCameraSettings).Upgrade();
											// If the IP camera is unreachable, nothing is
											// restarted now; only the watchdog is restarted, so
											// the next tick tries again. Each check advances
											// try2LogCount.
											if(!IsConnected(try2LogCount++ % try2LogCountMax == 0
												? ConnectionHelper.LogLevel.Info : ConnectionHelper.LogLevel.Debug, false))
											{
												this.StartWatchTimer();
												break;
											}
										}

										// Closes the old driver and clears the queue, without the
										// final log-counter reset.
										this.ProcessStopDriver(false);

										this.CallInChangeFileLock(() =>
										{
											Storage.Instance.Cleanup();     // удаляем лишние папки для этой камеры
										});

										// Unlike Start, a restart does not resynchronize time or
										// reread FileSaveTime. timerCount restarts at zero, so the
										// next bad tick skips a reboot.
										this.driver = CreateDriver(this.cameraSettings);
										VideoStorageCfg deviceInfo = VideoStorageConfig.Instance.GetDeviceInfo(id);
										this.driver.StartSaveFile(deviceInfo.StoragePath);
										this.timerCount = 0;
										// ProcessStopDriver removed the timer, so this call
										// creates a new one.
										this.StartWatchTimer();
										break;
									}

								// =============================================================
								case DriverCommandType.DriverTimer:	// перезапускаем, если тайм-аут
									{
										ProcessDriverTimer();
										break;
									}

								default:
									Log.ErrorFormat("Unknown command");
									break;
							} // switch(command.Type)
						}
						catch(FailedToCreateSaveDirectoryException ex)
						{
							Log.ErrorFormat("Driver {0}, catch FailedToCreateSaveDirectoryException: {1}", this.id, ex.Message);
							VideoNotificationHelper.SendCameraError(this.GetId(), Properties.Resources.VideoDriver_WorkerThreadPathIsNotAvailable + ex.Message);
							if(this.ErrorEvent != null)
							{
								this.ErrorEvent(new Guid(this.cameraSettings.Id), new ErrorArg(ex.Message, ErrorArg.ErrorActionEnum.FatalError));
							}
							this.ProcessCommand(new DriverCommand(DriverCommandType.StopDriver, null));
						}
						catch(WebException ex)
						{
							// Only HTTP 401 is fatal and stops the driver. Other web errors
							// restart immediately until the fourth counted error, which postpones
							// the restart instead.
							bool isFatalError = ex.Response is HttpWebResponse &&
												((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized;
							++errorCounter;
							Log.ErrorFormat("Driver {0}, catch web exception: {1}, is fatal: {2}, error counter: {3}",
								this.id, ex.Message, isFatalError, errorCounter);
							if(this.ErrorEvent != null)
							{
								this.ErrorEvent(new Guid(this.cameraSettings.Id),
									new ErrorArg(ex.Message,
										isFatalError ? ErrorArg.ErrorActionEnum.FatalError : ErrorArg.ErrorActionEnum.None));
							}
							if(isFatalError)
							{
								this.ProcessCommand(new DriverCommand(DriverCommandType.StopDriver, null));
							}
							else if(errorCounter > errorMaxNoTimeout)
							{
								this.ProcessCommand(new DriverCommand(DriverCommandType.WaitForRestartDriver, null));
							}
							else
							{
								this.ProcessCommand(new DriverCommand(DriverCommandType.RestartDriver, null));
							}
						}
						catch(Exception ex)
						{
							Log.ErrorFormat("Driver {0}, catch exception: {1}", this.id, ex.Message);
							Log.Error("Exception", ex);
							++errorCounter;
							// Same threshold as above: the fourth failure in a row turns into a
							// delayed restart.
							Boolean isFatalError = errorCounter > errorMaxNoTimeout;
							Log.Error("Error counter: " + errorCounter.ToString());
							// An InvalidCastException below the threshold is not mailed; every
							// other exception is.
							if(isFatalError || !(ex is InvalidCastException))
							{
								VideoNotificationHelper.SendCameraError(GetId(), Properties.Resources.VideoDriver_WorkerThreadException + ex);
							}
							if(this.ErrorEvent != null)
							{
								Log.Debug("Calling ErrorEvent");
								this.ErrorEvent(new Guid(cameraSettings.Id),
									new ErrorArg(ex.Message, isFatalError ? ErrorArg.ErrorActionEnum.FatalError : ErrorArg.ErrorActionEnum.None));
							}
							// No restart is queued when no driver exists or the driver has been
							// stopped.
							if(this.driver != null && !this.DriverStopped)
							{
								this.ProcessCommand(isFatalError
									? new DriverCommand(DriverCommandType.WaitForRestartDriver, null)
										: new DriverCommand(DriverCommandType.RestartDriver, null));
							}
						}
						finally
						{
							// The event is reset, but the while loop still sees commands queued by
							// the handlers above.
							this.commandEvent.Reset();
							if(command.CommandEvent != null)
							{
								// Releases a caller waiting on this command's own event, whether
								// the command succeeded or failed.
								command.CommandEvent.Set();
							}
						}
					}
				}
			}
		}

		void CallInChangeFileLock(Action action)
		{
			bool lockTaken = true;
			try
			{
				Log.Debug("CallInChangeFileLock entered");
				// используем таймаут 1 минута -> иначе не разобраться.
				lockTaken = Monitor.TryEnter(ChangeFileLock, this.maxStartTime);
				if(!lockTaken)
				{
					Log.Error("Failed Monitor.TryEnter");
				}
				
				action();
			}
			finally
			{
				if(lockTaken)
				{
					Monitor.Exit(ChangeFileLock);
				}
			}
			Log.Debug("CallInChangeFileLock finished");
		}

		void ProcessChangeFile()
		{
			Log.Info("Change file");
			// Recording stops before storage closes the file, so storage gets a finished file.
			this.driver.StopSaveFile();
			Log.Info("Driver: recoding is stopped");

			// A false result from storage counts as a bad file and triggers a reboot attempt,
			// subject to the 15-minute and ping checks.
			if(!Storage.Instance.CloseCurrentFile(id, this))
			{
				Log.Info("Last file is bad!!");
				this.DoCameraRebootIfCan();
			}
			this.DoSynchronizeTime();

			VideoStorageCfg vsi = VideoStorageConfig.Instance.GetDeviceInfo(id);
			Log.Info("Driver: before starting recording");
			this.driver.StartSaveFile(vsi.StoragePath);
			Log.Info("Driver: recording is started");
			// Restarts the watchdog that ProcessDriverTimer stopped before queuing this change.
			this.StartWatchTimer();
		}

		void ProcessStartDriver(DriverCommand command)
		{
			this.DriverStopped = false;
			driver = CreateDriver(command.Parametr as DeviceSettings);
			// прежде чем начинать писать видео - надо чистить ненужные файлы.
			CheckNeadDeleteTmpDir(driver);

			this.DoSynchronizeTime();
			VideoStorageCfg vsi = VideoStorageConfig.Instance.GetDeviceInfo(id);
			// FileSaveTime is counted in watchdog ticks. A value of 30 rotates files after 30
			// healthy ticks, and 0 or less becomes 1.
			this.changeFileCounter = Math.Max(1, vsi.FileSaveTime);
			// Runs synchronously on the worker, and the watchdog starts only after saving has
			// started.
			this.Call(() =>
			{
				driver.StartSaveFile(vsi.StoragePath);
				InitWatchDogTimer();
			}, maxStartTime);
			// Resetting the counter makes the next repeated message log at Info.
			this.try2LogCount = 0;
		}

		void ProcessDriverTimer()
		{
			Log.Debug("ProcessDriverTimer postponeTimeout=" + postponeTimeout.ToString());
			// Compares first, then decrements. With a value of 2, the first two ticks return
			// early, and the third goes on and leaves the value at -1.
			if(0 < postponeTimeout--)
			{   // ждем таймаута - перезапускать не будем
				return;
			}
			// Postponed ticks return before this line, so they do not refresh LastProcessedTimer.
			this.LastProcessedTimer = DateTime.Now;
			// если камера 0 уровня контроль соединением.
			Boolean isConnected = this.IsConnected(ConnectionHelper.LogLevel.None, true);
			// If the camera is stopped or unreachable, the timer is stopped, a reboot is tried
			// unless this is the first tick since start, and a restart is queued.
			if(driver.IsCameraStopped() || !isConnected)
			{
				if(this.try2LogCount % try2LogCountMax == 0)
				{
					Log.Error("Camera is stopped");
				}
				else
				{
					Log.Debug("Camera is stopped");
				}

				// переводим камеру в локальный режим 
				// (перестает передавать кадры, останаваливаем таймер, что бы данные не исказить)
				if(this.timer != null)
				{
					this.timer.Stop();
				}

				if(this.timerCount != 0)	// 0 - в первый раз, перезагружаеть первый раз, когда уже что то было
				{
					this.DoCameraRebootIfCan();
				}

				Boolean isFatalError = false;
				// Disconnects count as errors only from the second check after a postpone ends,
				// when the value is already below -1 (for example -2 after a -1 tick). Once
				// errorCounter exceeds 3, the restart becomes a delayed one.
				if(!isConnected && postponeTimeout < -1)
				{	// камер может не быть 10 мин подряд, но драйвер долго ошибок не даст, должны остановиться.
					++errorCounter;
					isFatalError = errorCounter > errorMaxNoTimeout;
				}

				// перезапускаем - для повышения визуальной информации
				this.commands.Enqueue(isFatalError
					? new DriverCommand(DriverCommandType.WaitForRestartDriver, null)
					: new DriverCommand(DriverCommandType.RestartDriver, null));
				// The command queued just above runs in the worker's current draining pass, since
				// this method runs on the worker under the queue lock.
				return;
			}

			// камера снова живая, можно считать
			Log.Debug("ProcessDriverTimer reset postponeTimeout and errorCounter");
			// A healthy tick clears the failure state.
			errorCounter = 0;
			postponeTimeout = 0;

			this.timerCount++;

			// по истечению времени для одного файла останавливаем камеру и меняем файл на новый
			if(this.timerCount >= this.changeFileCounter)
			{
				// After changeFileCounter healthy ticks, the timer is stopped and a ChangeFile
				// command is queued; ProcessChangeFile starts the timer again.
				Log.Info("Change video file, timerCount: " + this.timerCount.ToString());
				this.timerCount = 0;
				if(this.timer != null)
				{
					this.timer.Stop();
				}

				this.commands.Enqueue(new DriverCommand(DriverCommandType.ChangeFile, null));
			}
		}

		void ProcessStopDriver(Boolean isFinal = true)
		{
			Log.Info("StopDriver");
			// останавливаем таймер
			if(this.timer != null)
			{
				// The handler is detached and the timer dropped, so a later tick cannot post to a
				// stopped driver. StartWatchTimer builds a new timer when one is needed.
				this.timer.Elapsed -= TimerElapsed;
				this.timer.Stop();
				this.timer = null;
			}

			// удаляем драйвер камеры
			this.CloseDriver(true);
			// Also removes commands queued before a restart's stop.
			this.commands.Clear();  // очищаем все другие команды

			// все остановлено - начинаем все с начала
			if(isFinal)
			{
				try2LogCount = 0;
				Log.Info("Driver Stoped, Exit from WorkerThread()");
			}
		}

		//перезапуск/включение таймера контроля работы драйвера
		void StartWatchTimer()
		{
			// Rebuilding a null timer also resets timerCount and LastProcessedTimer.
			if(timer == null)
			{
				//попробуем таймер остановленный, перезапустить
				InitWatchDogTimer();
			}
			timer.Start();
		}

		public Boolean IsDriverWorked()
		{
			Log.Info("LastProcessedTimer: " + this.LastProcessedTimer);
			if(this.thread == null)
			{
				Log.Info("Thread stopped");
				return false;
			}

			// More than 10 minutes without a processed tick counts as not working; this also
			// happens when the worker stays busy in one command that long.
			if((DateTime.Now - LastProcessedTimer).TotalMinutes > 10)
			{
				Log.Info("Thread deadlocked, LastProcessedTimer=" + LastProcessedTimer);
				return false;
			}
			return true;
		}

		void CameraErrorEvent(Guid senderId, ErrorArg e)
		{
			try
			{
				// Each driver error counts toward the threshold and is forwarded to ErrorEvent
				// before the action is chosen.
				++errorCounter;
				Log.ErrorFormat("Driver {0}, error: {1}, ErrorAction: {2}, error counter: {3}", this.id, e.Description, e.ErrorAction, errorCounter);
				if(this.ErrorEvent != null)
				{
					this.ErrorEvent(senderId, e);
				}
	
				ErrorArg.ErrorActionEnum errorAction = e.ErrorAction;
				// Past three errors, any non-fatal action, None included, becomes a delayed
				// restart.
				if(errorCounter > errorMaxNoTimeout && errorAction != ErrorArg.ErrorActionEnum.FatalError)
				{
					errorAction = ErrorArg.ErrorActionEnum.WaitForRestart;
				}

				switch(errorAction)
				{
					case ErrorArg.ErrorActionEnum.FatalError:
						//наносим вред в слежении: возможно был изменен драйвер - 
						//необходимо перезапустить все драйвера
						VideoNotificationHelper.SendCameraError(GetId(), "Fatal Error: " + e.Description);
						this.Stop();
						break;

					case ErrorArg.ErrorActionEnum.WaitForRestart:   // ждем истечения тайм-аута и перезапускаем
						this.ProcessCommand(new DriverCommand(DriverCommandType.WaitForRestartDriver, null));   // перезапускаем драйвер
						break;

					case ErrorArg.ErrorActionEnum.Restart:   // камера отвалилась - проблемма с питанием, можно перезапустить драйвер
						this.ProcessCommand(new DriverCommand(DriverCommandType.RestartDriver, null));   // перезапускаем драйвер
						break;

					case ErrorArg.ErrorActionEnum.None:
						break;

					default:
						// An action outside these cases throws, and the catch below logs it.
						throw new NotSupportedException("e.ErrorAction=" + e.ErrorAction);
				}
				Log.Info("camera_ErrorEvent end");
			}
			catch(Exception err)
			{
				Log.Error("camera_ErrorEvent exception: " + err.Message, err);
			}
		}

		void CameraNewFileEvent(Guid senderId, NewFileArg e)
		{
			// Storage receives the id in upper case.
			Storage.Instance.MarkNewFile(this.id.ToUpper(), e.FileName, e.StartTime);
		}

		// выполняет действие
		void Call(Action action, TimeSpan timeout)
		{
			// Runs the action on the calling thread.
			action();
		}
	}
}
