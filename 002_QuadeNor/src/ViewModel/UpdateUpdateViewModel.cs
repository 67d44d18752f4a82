using System.Threading.Tasks;
using QuadeNor.Model;

namespace QuadeNor.ViewModel
{
    /// <summary>
    /// The data of the window that offers to update the updater itself.
    /// </summary>
    public class UpdateUpdateViewModel
    {
        public UpdateUpdateViewModel(SoftwareUpdate selfUpdate)
        {
            SelfUpdate = selfUpdate;
        }

        public SoftwareUpdate SelfUpdate { get; }

        /// <summary>
        /// Installs the new updater from the update location, as the other updates are.
        /// </summary>
        public Task<bool> UpdateAsync()
        {
            return SelfUpdate.PerformUpdateAsync(UpdatesViewModel.UpdateLocation, true);
        }
    }
}
