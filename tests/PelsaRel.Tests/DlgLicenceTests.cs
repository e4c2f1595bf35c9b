/*
 * Each test opens the real dialog, finds controls by Name, clicks buttons and compares label
 * texts. Expected error texts come from a separate IF_MonitorDll instance through Get_Error, so no
 * message is written into the tests. All three expect a machine with no activation number, where
 * the status label reads sKeineLizenz.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PelsaRel.Tests
{
    //der echte dialog, unter Xvfb gezeigt; controls ueber ihren Name
    public class DlgLicenceTests
    {
        private const String sKeineLizenz = "Kein AN forhanden";
        private readonly IF_MonitorDll m_LicManager = new IF_MonitorDll();

        private static T Feld<T>(Form dlg, String sName) where T : Control
        {
            // The search includes child controls; a missing name makes [0] throw, and a control of
            // the wrong type makes the cast throw.
            return (T)dlg.Controls.Find(sName, true)[0];
        }

        private static DlgLicence Oeffne()
        {
            DlgLicence dlg = new DlgLicence();
            // PerformClick raises Click only when the button can be selected, which needs a
            // visible form, so the dialog is shown and pending messages are processed first.
            dlg.Show();
            Application.DoEvents();
            return dlg;
        }

        private String Fehlertext(int iErrorNr)
        {
            String sErrorText = "";
            m_LicManager.Get_Error(iErrorNr, ref sErrorText);
            return sErrorText;
        }

        //start: rechner-id und lizenzstatus ohne AN
        [Fact]
        public void Oeffnen_ZeigtRechnerIDUndKeineLizenz()
        {
            using (DlgLicence dlg = Oeffne())
            {
                // The machine ID must be lowercase hex pairs joined by colons, for example
                // "0a:1b:2c".
                Assert.Matches("^([0-9a-f]{2}:)+[0-9a-f]{2}$", Feld<TextBox>(dlg, "txtRechnerID").Text);
                Assert.Equal(sKeineLizenz, Feld<Label>(dlg, "lblLizenzStatus").Text);
            }
        }

        //anfragenummer aus der seriennummer
        [Fact]
        public void AnfrageErstellen_ZeigtFehlertextUndKeineAnfragenummer()
        {
            String sVerweigert = Fehlertext(m_LicManager.SN_Test("4711-0815"));
            // The two texts must differ, or the later assertion could not tell the empty-serial
            // failure from the refused serial.
            Assert.NotEqual(Fehlertext(-1), sVerweigert);

            using (DlgLicence dlg = Oeffne())
            {
                Feld<Button>(dlg, "btnAnfrageErstellen").PerformClick();
                // With the serial box left empty, the message is the text for error -1.
                Assert.Equal(Fehlertext(-1), Feld<Label>(dlg, "lblMeldung").Text);

                Feld<TextBox>(dlg, "txtSeriennummer").Text = "4711-0815";
                Feld<Button>(dlg, "btnAnfrageErstellen").PerformClick();
                Assert.Equal(sVerweigert, Feld<Label>(dlg, "lblMeldung").Text);
                // The refused serial returns before the request box is written, so it stays empty.
                Assert.Equal("", Feld<TextBox>(dlg, "txtAnfragenummer").Text);
            }
        }

        //freischalten mit der freischaltnummer
        [Fact]
        public void Freischalten_ZeigtVerweigerungUndBleibtOhneLizenz()
        {
            using (DlgLicence dlg = Oeffne())
            {
                Feld<TextBox>(dlg, "txtFreischaltnummer").Text = "1234-5678-9ABC";
                Feld<Button>(dlg, "btnFreischalten").PerformClick();
                // The expected text comes from AN_Check on the same string, so the test holds for
                // any code other than 1.
                Assert.Equal(Fehlertext(m_LicManager.AN_Check("1234-5678-9ABC")), Feld<Label>(dlg, "lblMeldung").Text);
                Assert.Equal(sKeineLizenz, Feld<Label>(dlg, "lblLizenzStatus").Text);
            }
        }
    }
}
