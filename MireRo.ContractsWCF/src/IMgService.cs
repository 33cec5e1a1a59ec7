/*
 * WCF contract for the audio file service: clients read audio files as streams, write files either
 * by setting a path and then sending a stream or by sending a byte array, check connectivity, and
 * fetch database connection settings.
 */
using System.IO;
using System.ServiceModel;

namespace MireRo.ContractsWCF
{
    [ServiceContract]
    public interface IMgService
    {

        [OperationContract]
        Stream GetStream(string fileName);

        [OperationContract]
        string SetPath(string path);

        [OperationContract]
        string SetStream(Stream stream);

        [OperationContract]
        bool UploadFile(string path, byte[] data);

        [OperationContract]
        bool TestFileServiceConnectivity();

        [OperationContract]
        string GetDataBaseServerName();

        [OperationContract]
        string GetDataBaseUsername();

        [OperationContract]
        string GetDataBasePassword();
    }
}
