using MireRo.Security;
using Xunit;

namespace MireRo.Tests.Security
{
    /// <summary>
    /// The offline licence (MireRo.Security) as FrmServerMain meets it at start. Only inputs that can't
    /// activate are made here: no test builds a valid key.
    /// </summary>
    public class ActivationTests
    {
        [Theory]
        [InlineData("0V9A5", true)]
        [InlineData("0V9A", false)]
        [InlineData("0V9W5", false)]
        public void SerialNumberNeedsFiveCharsOfItsAlphabet(string serial, bool valid)
        {
            using (var db = new CompactDatabase())
                Assert.Equal(valid, new ActivationController(db.Dal).ValidateEncryptedKey(ActivationController.KeyTypeOptions.SerialNumber, serial));
        }

        [Theory]
        [InlineData("000000000000000")]
        [InlineData("000000000000000W")]
        public void ActivationKeyOfWrongLengthOrAlphabetIsRejected(string key)
        {
            using (var db = new CompactDatabase())
                Assert.False(new ActivationController(db.Dal).ValidateEncryptedKey(ActivationController.KeyTypeOptions.Key, key));
        }
    }
}
