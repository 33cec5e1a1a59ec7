/*
 * Contract for file operations: delete, download remote to local, rename to a new name, and check
 * existence.
 */
using MireRo.Entities;
using System;

namespace MireRo.CTI.Interfaces
{
    public interface IFAL
    {
        void Delete( String filepath );
        void Download( String remoteFile, String localFile );
        void Rename( String currentFilepath, String newFileName );
        Boolean FileExists( String filepath );
    }
}
