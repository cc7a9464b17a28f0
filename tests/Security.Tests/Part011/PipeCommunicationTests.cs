using System.IO.Pipes;
using System.Text;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.PipeCommunication;
using Torritix.DordeTor.Client.SecurityHelper;
using Xunit;

namespace Security.Tests.Part011
{
    public class PipeCommunicationTests
    {
        private static byte[] Frame(string message)
        {
            byte[] payload = Encoding.UTF8.GetBytes(message);
            return CommunicationPipeServer.FrameHeader(payload).Concat(payload).ToArray();
        }

        [Fact]
        public async Task Framing_TheClientReadsTheServersFramesInOrder_AndStopsAtAShortOne()
        {
            using var stream = new MemoryStream(Frame("héllo").Concat(Frame("")).Concat(Frame("{\"id\":1}")).Concat(Frame("cut").Take(6)).ToArray());

            Assert.Equal("0006héllo", Encoding.UTF8.GetString(Frame("héllo")));
            Assert.Equal("héllo", await CommunicationPipeClient.ReadMessageAsync(stream));
            Assert.Equal("", await CommunicationPipeClient.ReadMessageAsync(stream));
            Assert.Equal("{\"id\":1}", await CommunicationPipeClient.ReadMessageAsync(stream));
            Assert.Null(await CommunicationPipeClient.ReadMessageAsync(stream));
            Assert.Equal(12, CommunicationPipeServer.FrameLength("12\0\0"u8.ToArray()));
            Assert.Equal(0, CommunicationPipeServer.FrameLength("ab12"u8.ToArray()));
        }

        [Fact]
        public void SignatureVerifier_APeerThatCannotBeCheckedIsTheFailureTheServerDrops()
        {
            var verifier = new CommunicationPipeSignatureVerifier(new CertificateUtilityExtn(new CertificateUtility()));

            Assert.Equal(EReturnCode.ERROR, verifier.IsNamePipeClientIsSignedByTorritix(null));
            Assert.Equal(EReturnCode.ERROR, verifier.IsNamePipeServerIsSignedByTorritix(null));
            Assert.False(verifier.CanExcludeMsiTorritixSignValidation(null));
        }

        [Fact]
        public async Task SendRequest_ToAPipeTheClientCannotTake_SendsNothingAndReturnsTheFailure()
        {
            // A plain byte-mode pipe. Off Windows the server's process cannot be looked up, so its
            // signature check fails; on Windows it passes, but the pipe has no message mode.
            string name = "p011-" + Guid.NewGuid().ToString("N");
            using var server = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            Task connected = server.WaitForConnectionAsync();

            Assert.Equal("ERROR: Response failed", new CommunicationPipeClientHelper().SendRequest("hello", name));
            await connected.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(0, await server.ReadAsync(new byte[16]));
        }
    }
}
