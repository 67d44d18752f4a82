/*
 * View model that runs a set of updates one after another and exposes their progress, selection
 * and results for WPF binding. The constructors fill Updates, plus one code name and one image
 * path per printer code name. Update() walks the collection, setting Tab to 1 while it runs and 2
 * when it ends. It keeps UpdateNumber and CurrentUpdate, which CurrentProgress combines. Derived
 * properties have no setters, so change notices for them are raised by hand after the state they
 * read changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Controls;
using Torlafen.Common.UI.WPF.MVVM;
using Torlafen.Print;
using Torlafen.Print.Mock;
using QuadeNor.Model;

namespace QuadeNor.ViewModel
{
	public class UpdatesViewModel : INotifyPropertyChanged
	{
		public enum Target
		{
			IP60,
			LX910,
			PrintHub
		};

		private Update _currentUpdate;
		private string _selectedImage;
		private Update _selectedUpdate;
		/// <summary>
		/// Update sets this to 1 when it starts and to 2 when its loop ends.
		/// </summary>
		private int _tab;

		private IInteractionService Interaction { get; set; } = new TemplatedInteractionService();
		public IList<string> CodeNameList { get; } = new List<string>();
		public IList<string> ImagePaths { get; } = new List<string>();
		public int ProgressWidth { get; set; } = 750;

		public UpdatesViewModel()
		{
			var lx910 = new MockTorlafenPrinter("Color Label 910") {CodeName = "LX910"};
			var ip60 = new MockTorlafenPrinter("IP60") {CodeName = "IP60"};

			Updates = new UpdateCollection
			{
				new SoftwareUpdate("Torlafen PrinterHub", new Version(1,1,4), new Version(4,3,4), ""),
				new FirmwareUpdate("Color Label 910",new Version(1, 1, 4), new Version(4, 3, 4), "", lx910),
				new DriverUpdate("Color Label 910", new Version(1, 1, 4), new Version(4, 3, 4), "", ""),
				new DriverUpdate("Color Label 500", new Version(1, 2, 3), new Version(2, 3, 4), "", "")
			};
			// ImagePaths is still empty here, so the fallback image is always chosen, and
			// SelectedUpdate stays null, which leaves Log null.
			SelectedImage = ImagePaths.FirstOrDefault() ?? "../Images/IP60.png";
		}

		public UpdatesViewModel(UpdateCollection updates, IEnumerable<ITorlafenPrinter> printers)
		{
			Updates = updates;
			if (Updates.Count > 0)
			{
				// Selecting the first update gives Log a changelog from the start.
				SelectedUpdate = Updates[0];
			}
			foreach (var printer in printers)
			{
				// Duplicate code names are skipped, so CodeNameList and ImagePaths stay
				// index-aligned with one entry per code name.
				if (!CodeNameList.Contains(printer.CodeName))
				{
					CodeNameList.Add(printer.CodeName);
					ImagePaths.Add("../Images/" + printer.CodeName + ".png");
				}
			}
			// This fallback is taken when no printers are given.
			SelectedImage = ImagePaths.FirstOrDefault() ?? "../Images/IP60.png";
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Every PerformUpdateAsync call gets this path: a fixed local folder when App.Local is
		/// set, otherwise the value from application settings.
		/// </summary>
		public static string UpdateLocation => App.Local ? @"E:\TFS-Projects\Torlafen PrintHub\Torlafen.Apps.Updater\WEB" : Properties.Settings.Default.UpdateLocation;

		/// <summary>
		/// Each update is an equal share of ProgressWidth. With 4 updates and width 750, the second
		/// started update runs from (2-1)/4*750 = 187.5 to 375 as its own Progress goes from 0 to 1.
		/// The division is double, so an empty collection gives no exception.
		/// </summary>
		public double CurrentProgress => (UpdateNumber - 1 + (CurrentUpdate?.Progress ?? 0)) / Updates.Count * ProgressWidth;

		public string CurrentStep => CurrentUpdate?.CurrentStep; 

		public Update CurrentUpdate
		{
			get
			{
				return _currentUpdate;
			}
			set
			{
				_currentUpdate = value;
				OnPropertyChanged("CurrentUpdate");
				// CurrentProgress reads CurrentUpdate, so its notice is raised here too.
				OnPropertyChanged("CurrentProgress");
			}
		}

		public bool DoesNotNeedRestart => !NeedsRestart;

		/// <summary>
		/// Builds a new list on each read, and HasFailedUpdates builds it again.
		/// </summary>
		public List<Update> FailedUpdates => Updates.Where(u => u.UpdateStatus == UpdateStatus.Failure).ToList();

		public bool HasFailedUpdates => FailedUpdates.Count != 0;

		public bool HasUpdates => Updates.Count(u => u.ShouldUpdate) > 0;

		public Changelog Log => SelectedUpdate?.Changelog;

		public bool NeedsRestart => Updates.Any(u => u.NeedsRestart);

		public string SelectedImage
		{
			get
			{
				return _selectedImage;
			}
			set
			{
				_selectedImage = value;
				OnPropertyChanged("SelectedImage");
			}
		}

		public Update SelectedUpdate
		{
			get
			{
				return _selectedUpdate;
			}
			set
			{
				_selectedUpdate = value;
				// Log is derived from SelectedUpdate, so its notice goes with this one.
				OnPropertyChanged("Log");
				OnPropertyChanged("SelectedUpdate");
			}
		}

		public IEnumerable<Update> SuccessfulUpdates => Updates.Where(u => u.UpdateStatus == UpdateStatus.Success);
		public int Tab
		{
			get { return _tab; }
			set { _tab = value; OnPropertyChanged("Tab"); }
		}
		public List<Update> UpdateList => Updates.ToList();

		public UpdateCollection Updates { get; }

		public Version Version => Assembly.GetExecutingAssembly().GetName().Version;

		private int UpdateNumber { get; set; }

		public async Task Update()
		{
			Tab = 1;
			// A retry counts its updates from the start again.
			UpdateNumber = 0;
			foreach (var update in Updates)
			{
				// Updates already marked Updated are skipped, so a later call only retries those
				// still pending.
				if (!update.Updated && update.ShouldUpdate)
				{
					// Any update type whose Printer property holds an ITorlafenPrinter switches
					// the image; other updates keep the previous one.
					if ((update.GetType().GetProperty("Printer")?.GetValue(update) as ITorlafenPrinter) is ITorlafenPrinter printer)
					{
						SelectedImage = "../Images/" + printer.CodeName + ".png";
					}
					// Only started updates are counted, while CurrentProgress divides by all of
					// Updates, skipped ones included.
					UpdateNumber++;
					CurrentUpdate = update;
					// Progress events from the running update refresh CurrentProgress and
					// CurrentStep. A retried update is not subscribed twice.
					CurrentUpdate.ProgressUpdate -= CurrentUpdate_ProgressUpdate;
					CurrentUpdate.ProgressUpdate += CurrentUpdate_ProgressUpdate;
					if (await update.PreUpdateCheck(Interaction))
					{
						await update.PerformUpdateAsync(UpdateLocation, true);
						await update.PostUpdateAction(Interaction);
					}
					else
					{
						// Turning ShouldUpdate off removes it from HasUpdates and from later
						// calls.
						update.ShouldUpdate = false;
					}
				}
			}
			Tab = 2;

			// The results page reads these derived values, so they are refreshed once every status
			// is final.
			OnPropertyChanged("FailedUpdates");
			OnPropertyChanged("SuccessfulUpdates");
			OnPropertyChanged("NeedsRestart");
			OnPropertyChanged("DoesNotNeedRestart");
			OnPropertyChanged("HasFailedUpdates");

		}
		/// <summary>
		/// The sender is ignored, since both raised properties read CurrentUpdate.
		/// </summary>
		private void CurrentUpdate_ProgressUpdate(object sender, EventArgs e)
		{
			OnPropertyChanged("CurrentProgress");
			OnPropertyChanged("CurrentStep");
		}
		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		
	}
}
