// Stand-in for the maker's per-user key-value storage (UC.Common.Storage), kept in files:
// a folder per user under the root that the caller gives, and a file per key.
using System.IO;
using System.Threading.Tasks;

namespace UC.Common.Storage
{
    public interface IKeyValueStorageFactory
    {
        IKeyValueStorage GetUserStorage(string userName);
    }

    public interface IKeyValueStorage
    {
        Task Set(string key, byte[] value);

        Task RemoveKey(string key);
    }

    public class FileKeyValueStorageFactory : IKeyValueStorageFactory
    {
        private readonly string _root;

        public FileKeyValueStorageFactory(string root)
        {
            _root = root;
        }

        public IKeyValueStorage GetUserStorage(string userName) => new FileKeyValueStorage(Path.Combine(_root, userName));
    }

    public class FileKeyValueStorage : IKeyValueStorage
    {
        private readonly string _folder;

        public FileKeyValueStorage(string folder)
        {
            _folder = folder;
        }

        public Task Set(string key, byte[] value)
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllBytes(Path.Combine(_folder, key), value);
            return Task.CompletedTask;
        }

        public Task RemoveKey(string key)
        {
            var path = Path.Combine(_folder, key);
            if (File.Exists(path)) File.Delete(path);
            return Task.CompletedTask;
        }
    }
}
