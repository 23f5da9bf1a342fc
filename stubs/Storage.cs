// Stand-in for the console's storage device (XNA's Storage namespace), which MonoGame DesktopGL
// does not have: the device is this machine's disk, a container is a folder under the user's
// local application data, and its files are real files.
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    class StorageResult : IAsyncResult
    {
        public object Result;
        public ManualResetEvent Done = new ManualResetEvent(true);
        public object AsyncState { get; set; }
        public WaitHandle AsyncWaitHandle => Done;
        public bool CompletedSynchronously => true;
        public bool IsCompleted => true;

        public static IAsyncResult Complete(object result, AsyncCallback callback, object state)
        {
            StorageResult done = new StorageResult { Result = result, AsyncState = state };
            if (callback != null) callback(done);
            return done;
        }
    }

    public sealed class StorageDevice
    {
        readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Assembly.GetEntryAssembly().GetName().Name);

        public bool IsConnected => Directory.Exists(Root);

        /// <summary>
        /// No selector is shown here: the result is complete and the callback has already run when
        /// this returns, while XNA lets the player choose a device asynchronously.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            StorageDevice device = new StorageDevice();
            Directory.CreateDirectory(device.Root);
            return StorageResult.Complete(device, callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((StorageResult)result).Result;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return StorageResult.Complete(new StorageContainer(Directory.CreateDirectory(Path.Combine(Root, displayName)).FullName), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((StorageResult)result).Result;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string Folder;

        internal StorageContainer(string folder)
        {
            Folder = folder;
        }

        public bool FileExists(string file) => File.Exists(Path.Combine(Folder, file));

        public void DeleteFile(string file) => File.Delete(Path.Combine(Folder, file));

        public Stream CreateFile(string file) => File.Create(Path.Combine(Folder, file));

        public Stream OpenFile(string file, FileMode mode) => File.Open(Path.Combine(Folder, file), mode);

        /// <summary>
        /// Disposing does nothing in this stub; in XNA it is what commits the container's changes
        /// to the device.
        /// </summary>
        public void Dispose() { }
    }
}
