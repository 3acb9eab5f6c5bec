using GarmeRia.FileSystem.Common;

namespace GarmeRia.DataTransfer.Services
{
    /// <summary>
    /// Keeps the file system set on the builder for the platform's Build.
    /// </summary>
    public abstract class DataTransferDalBuilderBase : IDataTransferDalBuilder
    {
        private IFileSystemMobile _fileSystem;

        public IDataTransferDalBuilder SetFileSystem(IFileSystemMobile fileSystem)
        {
            _fileSystem = fileSystem;
            return this;
        }

        protected IFileSystemMobile GetFileSystem()
        {
            return _fileSystem;
        }

        public abstract IDataTransferDal Build();
    }
}
