/*
 * Hosts MgService through Program.Open on a free loopback port, with the audio base path set to
 * the test database's folder, and talks to it through a channel from UtilWCF. Uploads and streams
 * must round-trip inside that folder and fault outside it, and a request for a missing file is
 * served from its wav or mp3 sibling.
 */
using System;
using System.IO;
using System.ServiceModel;
using MireRo.ContractsWCF;
using Xunit;
using static MireRo.Tests.TestHelpers;

namespace MireRo.Tests.Services
{
    /// <summary>
    /// MgService hosted the way MireRo.Service.exe hosts it, asked through UtilWCF on loopback.
    /// </summary>
    public class MgServiceTests : IDisposable
    {
        private readonly CompactDatabase _db = new CompactDatabase();
        private readonly ServiceHost _host;
        private readonly ChannelFactory<IMgService> _factory;
        private readonly IMgService _service;

        public MgServiceTests()
        {
            // The audio base path set here is the folder every allowed and refused path below is
            // measured against.
            _db.Dal.SaveAppConfig(new MireRo.Entities.AppConfig { AudioFilesBasePath = _db.Folder, FileType = "wav" });
            var port = FreePort();
            _host = MireRo.Service.Program.Open("127.0.0.1", port);
            _factory = UtilWCF<IMgService>.CreateService("127.0.0.1", port);
            _service = _factory.CreateChannel();
        }

        public void Dispose()
        {
            _factory.Abort();
            _host.Close();   // as the service's Main ends it: under Mono, Abort can leave an accept on a stopped listener
            _db.Dispose();
        }

        /// <summary>
        /// Copies the whole returned stream into memory, disposing both streams after.
        /// </summary>
        private byte[] Read(string fileName)
        {
            using (var stream = _service.GetStream(fileName))
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [Fact]
        public void UploadsAFileAndStreamsItBack()
        {
            var path = Path.Combine(_db.Folder, "Gravacoes", "call.wav");
            var data = new byte[100000];
            new Random(1).NextBytes(data);

            // 100000 random bytes go into a subfolder that does not exist yet and must come back
            // the same from disk and from the stream.
            Assert.True(_service.UploadFile(path, data));
            Assert.Equal(data, File.ReadAllBytes(path));
            Assert.Equal(data, Read(path));

            // outside the audio folder nothing is read or written (a refusal ends its session)
            var outside = Path.Combine(_db.Folder, "..", Path.GetFileName(_db.Folder) + "-fora.wav");
            // Each refusal goes through a new channel, so one faulted session does not carry over
            // into the next call.
            Assert.Throws<FaultException>(() => _factory.CreateChannel().UploadFile(outside, data));
            Assert.Throws<FaultException>(() => _factory.CreateChannel().SetPath(outside));
            Assert.False(File.Exists(outside));
            // The test assembly's own path, outside the audio folder, cannot be streamed either.
            Assert.Throws<FaultException>(() => _factory.CreateChannel().GetStream(typeof(MgServiceTests).Assembly.Location));
        }

        [Fact]
        public void StreamsTheWavOrMp3SiblingOfAMissingFile()
        {
            File.WriteAllBytes(Path.Combine(_db.Folder, "a.mp3"), new byte[] { 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(_db.Folder, "b.wav"), new byte[] { 4, 5 });

            // a.wav is missing, so a.mp3 is sent; b.mp3 is missing, so b.wav is sent; c has
            // neither file, so the request faults.
            Assert.Equal(new byte[] { 1, 2, 3 }, Read(Path.Combine(_db.Folder, "a.wav")));
            Assert.Equal(new byte[] { 4, 5 }, Read(Path.Combine(_db.Folder, "b.mp3")));
            Assert.Throws<FaultException>(() => Read(Path.Combine(_db.Folder, "c.wav")));
        }
    }
}
