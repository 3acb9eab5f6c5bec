/*
 * Hands out a single DataTransferDalAndroid for the whole process. The first Build needs a file
 * system set on the base builder and throws without one; later calls return the cached instance
 * and ignore any file system set since.
 */
using System;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.Database.Relational;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Android.Models;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.Common;

namespace GarmeRia.DataTransfer.Android.Services
{
    public class DataTransferDalBuilderAndroid : DataTransferDalBuilderBase
    {
        private static DataTransferDalAndroid _dal = null;

        public override IDataTransferDal Build()
        {
            if(_dal == null)
            {
                IFileSystemMobile fileSystem = GetFileSystem();
                if (fileSystem == null)
                {
                    throw new ArgumentNullException("Must call setFileSystem before Build");
                }
                _dal = new DataTransferDalAndroid(fileSystem);
            }
            return _dal;
        }
    }
}
