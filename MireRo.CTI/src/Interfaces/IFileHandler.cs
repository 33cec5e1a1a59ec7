/*
 * Contract for ticket files: set the destination directory, check that settings are complete, and
 * get ticket file names.
 */
using MireRo.Entities;
using System;

namespace MireRo.CTI.Interfaces
{
    public interface IFileHandler
    {
        void SetDestinationTicketsDirectory( String path );
        Boolean HasAllSettingsNeeded();
        String GetTicketFile();
        String GetTicketSourceFile();
        String GetNewTicketFileName();
    }
}
