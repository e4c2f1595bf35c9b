namespace PelsaRel
{
    partial class DlgLicence
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSeriennummer = new System.Windows.Forms.Label();
            this.txtSeriennummer = new System.Windows.Forms.TextBox();
            this.lblRechnerID = new System.Windows.Forms.Label();
            this.txtRechnerID = new System.Windows.Forms.TextBox();
            this.btnAnfrageErstellen = new System.Windows.Forms.Button();
            this.lblAnfragenummer = new System.Windows.Forms.Label();
            this.txtAnfragenummer = new System.Windows.Forms.TextBox();
            this.lblFreischaltnummer = new System.Windows.Forms.Label();
            this.txtFreischaltnummer = new System.Windows.Forms.TextBox();
            this.btnFreischalten = new System.Windows.Forms.Button();
            this.lblLizenzStatus = new System.Windows.Forms.Label();
            this.lblMeldung = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSeriennummer
            // 
            this.lblSeriennummer.AutoSize = true;
            this.lblSeriennummer.Location = new System.Drawing.Point(12, 15);
            this.lblSeriennummer.Name = "lblSeriennummer";
            this.lblSeriennummer.Text = "Seriennummer:";
            // 
            // txtSeriennummer
            // 
            this.txtSeriennummer.Location = new System.Drawing.Point(130, 12);
            this.txtSeriennummer.Name = "txtSeriennummer";
            this.txtSeriennummer.Size = new System.Drawing.Size(300, 20);
            this.txtSeriennummer.TabIndex = 0;
            // 
            // lblRechnerID
            // 
            this.lblRechnerID.AutoSize = true;
            this.lblRechnerID.Location = new System.Drawing.Point(12, 45);
            this.lblRechnerID.Name = "lblRechnerID";
            this.lblRechnerID.Text = "Rechner-ID:";
            // 
            // txtRechnerID
            // 
            this.txtRechnerID.Location = new System.Drawing.Point(130, 42);
            this.txtRechnerID.Name = "txtRechnerID";
            this.txtRechnerID.ReadOnly = true;
            this.txtRechnerID.Size = new System.Drawing.Size(300, 20);
            this.txtRechnerID.TabStop = false;
            // 
            // btnAnfrageErstellen
            // 
            this.btnAnfrageErstellen.Location = new System.Drawing.Point(130, 70);
            this.btnAnfrageErstellen.Name = "btnAnfrageErstellen";
            this.btnAnfrageErstellen.Size = new System.Drawing.Size(150, 25);
            this.btnAnfrageErstellen.TabIndex = 1;
            this.btnAnfrageErstellen.Text = "Anfrage erstellen";
            this.btnAnfrageErstellen.Click += new System.EventHandler(this.btnAnfrageErstellen_Click);
            // 
            // lblAnfragenummer
            // 
            this.lblAnfragenummer.AutoSize = true;
            this.lblAnfragenummer.Location = new System.Drawing.Point(12, 107);
            this.lblAnfragenummer.Name = "lblAnfragenummer";
            this.lblAnfragenummer.Text = "Anfragenummer:";
            // 
            // txtAnfragenummer
            // 
            this.txtAnfragenummer.Location = new System.Drawing.Point(130, 104);
            this.txtAnfragenummer.Name = "txtAnfragenummer";
            this.txtAnfragenummer.ReadOnly = true;
            this.txtAnfragenummer.Size = new System.Drawing.Size(300, 20);
            this.txtAnfragenummer.TabStop = false;
            // 
            // lblFreischaltnummer
            // 
            this.lblFreischaltnummer.AutoSize = true;
            this.lblFreischaltnummer.Location = new System.Drawing.Point(12, 137);
            this.lblFreischaltnummer.Name = "lblFreischaltnummer";
            this.lblFreischaltnummer.Text = "Freischaltnummer:";
            // 
            // txtFreischaltnummer
            // 
            this.txtFreischaltnummer.Location = new System.Drawing.Point(130, 134);
            this.txtFreischaltnummer.Name = "txtFreischaltnummer";
            this.txtFreischaltnummer.Size = new System.Drawing.Size(300, 20);
            this.txtFreischaltnummer.TabIndex = 2;
            // 
            // btnFreischalten
            // 
            this.btnFreischalten.Location = new System.Drawing.Point(130, 162);
            this.btnFreischalten.Name = "btnFreischalten";
            this.btnFreischalten.Size = new System.Drawing.Size(150, 25);
            this.btnFreischalten.TabIndex = 3;
            this.btnFreischalten.Text = "Freischalten";
            this.btnFreischalten.Click += new System.EventHandler(this.btnFreischalten_Click);
            // 
            // lblLizenzStatus
            // 
            this.lblLizenzStatus.Location = new System.Drawing.Point(12, 200);
            this.lblLizenzStatus.Name = "lblLizenzStatus";
            this.lblLizenzStatus.Size = new System.Drawing.Size(418, 20);
            // 
            // lblMeldung
            // 
            this.lblMeldung.ForeColor = System.Drawing.Color.DarkRed;
            this.lblMeldung.Location = new System.Drawing.Point(12, 225);
            this.lblMeldung.Name = "lblMeldung";
            this.lblMeldung.Size = new System.Drawing.Size(418, 35);
            // 
            // DlgLicence
            // 
            this.ClientSize = new System.Drawing.Size(444, 270);
            this.Controls.Add(this.lblSeriennummer);
            this.Controls.Add(this.txtSeriennummer);
            this.Controls.Add(this.lblRechnerID);
            this.Controls.Add(this.txtRechnerID);
            this.Controls.Add(this.btnAnfrageErstellen);
            this.Controls.Add(this.lblAnfragenummer);
            this.Controls.Add(this.txtAnfragenummer);
            this.Controls.Add(this.lblFreischaltnummer);
            this.Controls.Add(this.txtFreischaltnummer);
            this.Controls.Add(this.btnFreischalten);
            this.Controls.Add(this.lblLizenzStatus);
            this.Controls.Add(this.lblMeldung);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgLicence";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PelsaRel - Lizenz";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSeriennummer;
        private System.Windows.Forms.TextBox txtSeriennummer;
        private System.Windows.Forms.Label lblRechnerID;
        private System.Windows.Forms.TextBox txtRechnerID;
        private System.Windows.Forms.Button btnAnfrageErstellen;
        private System.Windows.Forms.Label lblAnfragenummer;
        private System.Windows.Forms.TextBox txtAnfragenummer;
        private System.Windows.Forms.Label lblFreischaltnummer;
        private System.Windows.Forms.TextBox txtFreischaltnummer;
        private System.Windows.Forms.Button btnFreischalten;
        private System.Windows.Forms.Label lblLizenzStatus;
        private System.Windows.Forms.Label lblMeldung;
    }
}
