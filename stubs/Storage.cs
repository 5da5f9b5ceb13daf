// Replacement for Microsoft.Xna.Framework.Storage, which MonoGame does not have.
// There is one device, the user's local application data folder; no selector is shown.
// A container is a folder of that name there, and its files are real files on disk.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        static readonly StorageDevice device = new StorageDevice();

        StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return complete(device, callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(folder);
            return complete(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }

        //l'opération est finie tout de suite
        static Task<T> complete<T>(T value, AsyncCallback callback, object state)
        {
            Task<T> task = new Task<T>(s => value, state);
            task.RunSynchronously();
            if (callback != null)
            {
                callback(task);
            }
            return task;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public void Dispose()
        {
        }
    }
}
