/*
 * The tests call the wrapper directly with no licence present. Info and error text must be
 * non-empty, while generating and checking calls return negative codes and leave their output
 * empty. The second test checks that the file stream cipher XORs each character with a 16-byte key
 * at position i % 16, and that decryption restores the text.
 */
using System;
using Xunit;

namespace PelsaRel.Tests
{
    public class IF_MonitorDllTests
    {
        private readonly IF_MonitorDll m_LicManager = new IF_MonitorDll();

        //info und fehlertext, abfragen und erzeugen laufen in die verweigerung der lizenzverwaltung
        [Fact]
        public void Lizenzverwaltung_OhneLizenz_VerweigertMitFehlertext()
        {
            String sInfo = "";
            String sNr = "";
            String sErrorText = "";

            m_LicManager.GetInfo(ref sInfo);
            Assert.False(String.IsNullOrEmpty(sInfo));

            // The code is kept in iRueck and turned into text at the end of the test.
            int iRueck = m_LicManager.SN_MakeSerials(1, 1, "1", ref sNr);
            Assert.True(iRueck < 0);
            Assert.True(String.IsNullOrEmpty(sNr));

            // Here the output must be exactly "", not merely null or empty.
            Assert.True(m_LicManager.AN_MakeActivationNumber("RN", 31, 0, 1, ref sNr) < 0);
            Assert.Equal("", sNr);

            Assert.True(m_LicManager.CR_CryptActivationNr("AN", ref sNr) < 0);
            Assert.True(String.IsNullOrEmpty(sNr));

            //leere seriennummer: fehler -1 des wrappers, ohne die lizenzverwaltung zu fragen
            Assert.Equal(-1, m_LicManager.SN_GetCollectionNr(""));
            Assert.True(m_LicManager.RN_Check("RN") < 0);
            Assert.True(m_LicManager.AN_MatchAgainst("SN", "RN") < 0);

            m_LicManager.Get_Error(iRueck, ref sErrorText);
            Assert.False(String.IsNullOrEmpty(sErrorText));
        }

        //xor mit dem 16-byte-schluessel an seiner stelle im block, und zurueck
        [Fact]
        public void CryptFileStream_XortMitSchluessel_DeCryptGibtTextZurueck()
        {
            byte[] bPW = { 80, 76, 65, 67, 69, 72, 79, 76, 68, 69, 82, 95, 75, 69, 89, 49 };
            String sText = "Lizenzdatei PelsaRel: mehr als ein Block";
            String sCrypt = "";
            String sZurueck = "";

            // The text is 40 characters long, so the key wraps: character 16 uses bPW[0] and
            // character 39 uses bPW[7].
            Assert.Equal(sText.Length, m_LicManager.CR_CruptFileStriam(sText, ref sCrypt));
            Assert.Equal(sText.Length, sCrypt.Length);
            for (int i = 0; i < sText.Length; i++)
                Assert.Equal((char)(sText[i] ^ bPW[i % 16]), sCrypt[i]);

            // Applying the same XOR a second time gives back the input, so decryption must return
            // sText unchanged.
            m_LicManager.CR_DeCruptFileStriam(sCrypt, ref sZurueck);
            Assert.Equal(sText, sZurueck);
        }
    }
}
