/*
 * The dialog reads and changes licence state only through m_LicManager. The constructor loads the
 * serial number, machine ID and request number into the text boxes and shows the licence status.
 * "Anfrage erstellen" tests the typed serial, stores it, builds a request number from it and the
 * machine ID, and stores that too. "Freischalten" checks the typed activation number, stores it
 * only on result 1, and refreshes the status. Both handlers stop at the first failing step and
 * show the manager's text for that error code through ZeigeFehler.
 */
using System;
using System.Windows.Forms;

namespace PelsaRel
{
    public partial class DlgLicence : Form
    {
        //alle lizenz-aufrufe laufen ueber den wrapper der lizenzverwaltung
        private IF_MonitorDll m_LicManager = new IF_MonitorDll();

        public DlgLicence()
        {
            InitializeComponent();

            String sSN = "";
            String sMac = "";
            String sRN = "";

            // The ref strings start empty; the boxes show whatever text the manager writes into
            // them.
            m_LicManager.SN_GetNumber(ref sSN);
            m_LicManager.RN_GetMacID(ref sMac);
            m_LicManager.RN_GetNumber(ref sRN);

            txtSeriennummer.Text = sSN;
            txtRechnerID.Text = sMac;
            txtAnfragenummer.Text = sRN;

            ZeigeLizenzStatus();
        }

        //------------------------------------------
        //lizenzstatus: typ und datum, wenn eine gueltige AN da ist, sonst der text zum timetype
        private void ZeigeLizenzStatus()
        {
            int iTimeType = 0;
            int iDays = 0;
            String sTyp = "";
            String sDate = "";

            // Only a return of 1 gives the type, date and licence count line; any other value
            // shows the manager's time type text instead.
            if (m_LicManager.AN_GetTime(ref iTimeType, ref sTyp, ref sDate, ref iDays) == 1)
            {
                lblLizenzStatus.Text = sTyp + ", gültig bis " + sDate + ", Lizenzen: " + m_LicManager.AN_GetLicencesCount();
            }
            else
            {
                m_LicManager.AN_GetTimeType(ref sTyp);
                lblLizenzStatus.Text = sTyp;
            }
        }

        //------------------------------------------
        //error von ID zu klartext in die meldung
        private void ZeigeFehler(int iErrorNr)
        {
            String sErrorText = "";

            m_LicManager.Get_Error(iErrorNr, ref sErrorText);

            lblMeldung.Text = sErrorText;
        }

        private void btnAnfrageErstellen_Click(object sender, EventArgs e)
        {
            int iRueck = 0;
            String sSN = txtSeriennummer.Text;
            String sRequestNr = "";

            // A negative result returns before SN_SetNumber, so a rejected serial is never stored
            // and the request box keeps its text.
            iRueck = m_LicManager.SN_Test(sSN);
            if (iRueck < 0)
            {
                ZeigeFehler(iRueck);
                return;
            }

            m_LicManager.SN_SetNumber(sSN);

            // The machine ID comes from the read-only box, so the request uses the ID loaded in
            // the constructor.
            iRueck = m_LicManager.RN_MakeRequest(sSN, txtRechnerID.Text, ref sRequestNr);
            if (iRueck < 0)
            {
                ZeigeFehler(iRueck);
                return;
            }

            txtAnfragenummer.Text = sRequestNr;
            m_LicManager.RN_SetNumber(sRequestNr);
            lblMeldung.Text = "";
        }

        private void btnFreischalten_Click(object sender, EventArgs e)
        {
            int iRueck = 0;
            String sAN = txtFreischaltnummer.Text;

            iRueck = m_LicManager.AN_Check(sAN);
            // Unlike the request path, only exactly 1 counts as success, so 0 or any other code
            // also shows an error text.
            if (iRueck != 1)
            {
                ZeigeFehler(iRueck);
                return;
            }

            m_LicManager.AN_SetNumber(sAN);
            lblMeldung.Text = "";
            // The status is read after AN_SetNumber, so the label reflects the activation number
            // just stored.
            ZeigeLizenzStatus();
        }
    }
}
