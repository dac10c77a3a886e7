/*
 * Shows a certificate chain as a vertical column of cards, each with tick, cross or question-mark
 * icons for time and signature checks, and opens a certificate viewer when a card is
 * double-clicked. The constructor builds the fixed header, footer and scrolling area; the caller
 * then passes the chain to AddCertificates, which keeps the list and adds one card per entry
 * through AddCertPanel. Every control on a real card gets a name ending in "[issuer DN + serial]".
 * The double-click handler parses that key back out and finds the certificate again in the stored
 * list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace VisualPathBuilderLib.Display
{
	public class DisplayForm : Form
	{
		/// <summary>
		/// These are indexes into certificatePanelImageList. They match the key order set in
		/// InitializeComponent: certborder, greenTick, redCross, up_arrow, yellow_question_mark.
		/// </summary>
		private const int CERTIFICATE_BORDER_IMG=0;
		private const int TICK_IMG=1;
		private const int CROSS_IMG=2;
		private const int UP_ARROW_IMG=3;
		private const int QUESTION_MARK_IMG=4;
		/// <summary>
		/// This is the vertical step between card tops. A card is 182 high, so 33 pixels are left
		/// for the arrow panel placed below it.
		/// </summary>
		private const int Y_DISTANCE=215;
		private const int Y_INITIAL=15;

		/// <summary>
		/// Kept by AddCertificates and searched by getCertificate on each double-click. It stays
		/// null until AddCertificates gets a non-null list.
		/// </summary>
		private ArrayList m_certs;		

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Panel drawingPanel;
		private System.Windows.Forms.Panel arrowPanel;
		/// <summary>
		/// These card fields are reassigned on every AddCertPanel call, so they only point at the
		/// most recently built card. Earlier cards stay alive through drawingPanel.Controls.
		/// </summary>
		private System.Windows.Forms.Panel certificatePanel;
		private System.Windows.Forms.Label certificatePanelDiscoveredFromLabel;
		private System.Windows.Forms.Label certificatePanelSignatureLabel;
		private System.Windows.Forms.Label certificatePanelTimeLabel;

		private PictureBox certificatePanelSigResultImage;
		private PictureBox certificatePanelTimeResultImage;
		private Label certificatePanelSubjectLabel;
		private ImageList certificatePanelImageList;
		private Button closeButton;
		private PictureBox certificatePanelRevocationResultImage;
		private Label certificatePanelRevocationLabel;
		private Panel panel1;
		private Label label1;
		private Label label2;

		public DisplayForm()
		{
			InitializeComponent();
			drawingPanel.BackColor = GetColour();
		}

		/// <summary>
		/// Cards are added to drawingPanel and never removed here, so calling this twice stacks the
		/// new cards over the old ones at the same positions.
		/// </summary>
		public void AddCertificates(ArrayList certificates)
		{
			// A null list leaves m_certs and the display unchanged. An empty list stores it and
			// draws nothing.
			if(certificates == null)
			{
				return;
			}

			m_certs = certificates;

			int yPos = Y_INITIAL;
			bool last = false;
			// The loop walks the list backwards, so the last entry is drawn at the top. For three
			// certificates, index 2 goes at y=15, index 1 at y=230 and index 0 at y=445.
			for(int i=certificates.Count-1; i>=0; i--)
			{
				VPCertificate cert = (VPCertificate)certificates[i];
				// Index 0 is the bottom card, so only it is drawn without an up arrow beneath it.
				if(i == 0)
				{
					last = true;
				}
				
				AddCertPanel(cert, yPos, last);
				yPos = yPos + Y_DISTANCE;
			}
		}

		private Color GetColour()
		{
			return Color.White;
		}

		/// <summary>
		/// Builds one card at (5, initialY) plus the arrow panel below it, then resizes the form to
		/// fit the card width.
		/// </summary>
		private void AddCertPanel(VPCertificate cert, int initialY, bool isLastCert)
		{
			int x_left = 5;

			String uname = "";
			// Dummy certificates get an empty key. Their control names then have no brackets, so
			// getCertificate returns null and double-clicks on them do nothing.
			if(!cert.IsDummy)
			{
				uname = (("[" + cert.BCCertificate.IssuerDN) + cert.BCCertificate.SerialNumber) + "]";
			}

			this.certificatePanel = new System.Windows.Forms.Panel();
			
			this.certificatePanel.BackColor = this.GetColour();
			
			this.certificatePanel.Cursor = System.Windows.Forms.Cursors.Hand;
			
			this.certificatePanelTimeLabel = new System.Windows.Forms.Label();
			
			this.certificatePanelSignatureLabel = new System.Windows.Forms.Label();
			
			this.certificatePanelDiscoveredFromLabel = new System.Windows.Forms.Label();
			
			this.arrowPanel = new System.Windows.Forms.Panel();
			
			this.certificatePanelTimeResultImage = new System.Windows.Forms.PictureBox();
			
			this.certificatePanelSigResultImage = new System.Windows.Forms.PictureBox();
			
			this.certificatePanelSubjectLabel = new System.Windows.Forms.Label();

			this.certificatePanelRevocationResultImage = new System.Windows.Forms.PictureBox();

			this.certificatePanelRevocationLabel = new System.Windows.Forms.Label();
			
			// Layout is suspended on drawingPanel, the new card and the form while controls are
			// added and positioned. It is resumed in the same order at the end of the method.
			this.drawingPanel.SuspendLayout();
			
			this.certificatePanel.SuspendLayout();
			
			((System.ComponentModel.ISupportInitialize)(this.certificatePanelTimeResultImage)).BeginInit();			
			((System.ComponentModel.ISupportInitialize)(this.certificatePanelSigResultImage)).BeginInit();
	
			this.SuspendLayout();
			
			// drawingPanel
			
			this.drawingPanel.Controls.Add(this.certificatePanel);
			this.drawingPanel.Controls.Add(this.arrowPanel);
			
			// certificatePanel.
			this.certificatePanel.BackgroundImage = this.certificatePanelImageList.Images[CERTIFICATE_BORDER_IMG];
			
			this.certificatePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			
			this.certificatePanel.Controls.Add(this.certificatePanelSubjectLabel);
			// A dummy card shows only the subject label and one large question mark. The time,
			// signature and discovered-from controls are never added to it.
			if(!cert.IsDummy)
			{
				this.certificatePanel.Controls.Add(this.certificatePanelTimeResultImage);
				this.certificatePanel.Controls.Add(this.certificatePanelDiscoveredFromLabel);
				this.certificatePanel.Controls.Add(this.certificatePanelSignatureLabel);
				this.certificatePanel.Controls.Add(this.certificatePanelTimeLabel);
			}
			else
			{
				// This centres a 62x58 question mark on the 333x182 card. The later signature
				// block is skipped for dummies, so this image keeps that size, gets no key in its
				// name and gets no double-click handler.
				certificatePanelSigResultImage.Location = new System.Drawing.Point(135, 80);
				certificatePanelSigResultImage.Size = new System.Drawing.Size(62, 58);
				certificatePanelSigResultImage.BackgroundImage = certificatePanelImageList.Images[QUESTION_MARK_IMG];
				certificatePanelSigResultImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			}
			this.certificatePanel.Controls.Add(this.certificatePanelSigResultImage);

			this.certificatePanel.Location = new System.Drawing.Point(x_left, initialY);
			// The bracketed key in this name, and in each child's name below, is what
			// certificatePanel_DoubleClick parses to find the certificate again.
			this.certificatePanel.Name = "certificatePanel" + uname;
			
			this.certificatePanel.Size = new System.Drawing.Size(333, 182);
			
			this.certificatePanel.TabIndex = (0);
			// The same handler is wired to every child control, so a double-click anywhere on the
			// card, not just on its border, resolves to the same certificate.
			this.certificatePanel.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);

			// certficatePanelTimeLabel
			
			this.certificatePanelTimeLabel.AutoSize = (true);
			this.certificatePanelTimeLabel.Font = new System.Drawing.Font("Gothic720 BT", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.certificatePanelTimeLabel.Location = new System.Drawing.Point(68, 74);
			this.certificatePanelTimeLabel.Name = "certificatePanelTimeLabel"+uname;
			
			this.certificatePanelTimeLabel.Size = new System.Drawing.Size(92, 17);
			
			this.certificatePanelTimeLabel.TabIndex = (1);
			this.certificatePanelTimeLabel.Text = "Time Validity";
			this.certificatePanelTimeLabel.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);

			// certificatePanelSignatureLabel
			
			this.certificatePanelSignatureLabel.AutoSize = (true);
			this.certificatePanelSignatureLabel.Font = new System.Drawing.Font("Gothic720 BT", 7.8f);
			this.certificatePanelSignatureLabel.Location = new System.Drawing.Point(68, 95);
			this.certificatePanelSignatureLabel.Name = "certificatePanelSignatureLabel"+uname;
			
			this.certificatePanelSignatureLabel.Size = new System.Drawing.Size(123, 17);
			
			this.certificatePanelSignatureLabel.TabIndex = (2);
			this.certificatePanelSignatureLabel.Text = "Signature Validity";
			this.certificatePanelSignatureLabel.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);

			// certificatePanelDiscoveredFromLabel
			
			this.certificatePanelDiscoveredFromLabel.AutoSize = (true);
			this.certificatePanelDiscoveredFromLabel.Font = new System.Drawing.Font("Gothic720 BT", 7.8f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.certificatePanelDiscoveredFromLabel.Location = new System.Drawing.Point(35, 139);
			this.certificatePanelDiscoveredFromLabel.Name = "certificatePanelDiscoveredFromLabel"+uname;
			
			this.certificatePanelDiscoveredFromLabel.Size = new System.Drawing.Size(240, 17);
			
			this.certificatePanelDiscoveredFromLabel.TabIndex = (3);
			// This label is only added to non-dummy cards, although its text is set for every
			// card.
			this.certificatePanelDiscoveredFromLabel.Text = "Discovered: "+cert.DiscoveredFrom;
			this.certificatePanelDiscoveredFromLabel.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);

			// arrowPanel
			
			if(!isLastCert)
			{
				// The up arrow points from this card up to the card drawn above it.
				this.arrowPanel.BackgroundImage = this.certificatePanelImageList.Images[UP_ARROW_IMG];
			}
			this.arrowPanel.BackColor = this.GetColour();
			
			this.arrowPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

			// The arrow sits 150 pixels in and 180 below the card top. For a card at y=15, the
			// arrow covers y=195 to 231, just reaching the next card down at y=230.
			this.arrowPanel.Location = new System.Drawing.Point(x_left+150, initialY+180);
			this.arrowPanel.Name = "arrowPanel"+uname;
			
			this.arrowPanel.Size = new System.Drawing.Size(34, 36);
			
			this.arrowPanel.TabIndex = (2);

			// certificatePanelTimeResultImage

			int imageIndex = -1;
			// Time validity is a boolean, so the time icon is only ever a tick or a cross.
			if(cert.IsTimeValid)
			{
				imageIndex=TICK_IMG;
			}
			else
			{
				imageIndex=CROSS_IMG;
			}

			this.certificatePanelTimeResultImage.BackgroundImage = this.certificatePanelImageList.Images[imageIndex];
			
			this.certificatePanelTimeResultImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			
			this.certificatePanelTimeResultImage.Location = new System.Drawing.Point(38, 69);
			this.certificatePanelTimeResultImage.Name = "certificatePanelTimeResultImage"+uname;
			
			this.certificatePanelTimeResultImage.Size = new System.Drawing.Size(22, 18);
			
			this.certificatePanelTimeResultImage.TabIndex = (4);
			this.certificatePanelTimeResultImage.TabStop = false;
			this.certificatePanelTimeResultImage.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);

			// certificatePanelSigResultImage

			imageIndex=-1;
			// The signature result is compared as text. "Valid" gives a tick, "Not Valid" gives a
			// cross, and any other value, including null, gives the question mark.
			if(cert.IsSignatureValid == "Valid")
			{
				imageIndex=TICK_IMG;
			}
			else if(cert.IsSignatureValid == "Not Valid")
			{
				imageIndex=CROSS_IMG;
			}
			else
			{
				imageIndex=QUESTION_MARK_IMG;
			}

			// For dummies, the index computed above is not used, and the question mark set earlier
			// stays in place.
			if(!cert.IsDummy)
			{
				this.certificatePanelSigResultImage.Size = new System.Drawing.Size(22, 18);
				this.certificatePanelSigResultImage.BackgroundImage = this.certificatePanelImageList.Images[imageIndex];
				this.certificatePanelSigResultImage.Location = new System.Drawing.Point(38, 90);
				this.certificatePanelSigResultImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				this.certificatePanelSigResultImage.Name = "certificatePanelSigResultImage"+uname;
				this.certificatePanelSigResultImage.TabIndex = (5);
				this.certificatePanelSigResultImage.TabStop = false;
				this.certificatePanelSigResultImage.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);
			}

			// certificatePanelSubjectLabel

			this.certificatePanelSubjectLabel.Font = new System.Drawing.Font("Gothic720 BT", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			
			this.certificatePanelSubjectLabel.Location = new System.Drawing.Point(35, 24);
			this.certificatePanelSubjectLabel.Name = "certificatePanelSubjectLabel"+uname;
			
			this.certificatePanelSubjectLabel.Size = new System.Drawing.Size(264, 46);
			
			this.certificatePanelSubjectLabel.TabIndex = (6);
			this.certificatePanelSubjectLabel.Text = getCertDisplayName(cert);
			this.certificatePanelSubjectLabel.DoubleClick += new EventHandler(this.certificatePanel_DoubleClick);

			// Both limits fix the width at 333 + 2*5 + 25 = 368, overriding the 400 set in
			// InitializeComponent. Only the height can change, from 300 to 1024; beyond that
			// drawingPanel scrolls.
			this.MinimumSize = new System.Drawing.Size(certificatePanel.Size.Width+(x_left*2)+25, 300);
			this.MaximumSize = new System.Drawing.Size(certificatePanel.Size.Width+(x_left*2)+25, 1024);

			this.drawingPanel.ResumeLayout(false);
			
			this.certificatePanel.ResumeLayout(false);
			
			this.certificatePanel.PerformLayout();
			
			((System.ComponentModel.ISupportInitialize)(this.certificatePanelTimeResultImage)).EndInit();
			
			((System.ComponentModel.ISupportInitialize)(this.certificatePanelSigResultImage)).EndInit();
	
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A dummy returns a fixed explanatory message. Otherwise the name is the common name, or
		/// the full subject DN when the common name is null or empty.
		/// </summary>
		private String getCertDisplayName(VPCertificate c)
		{
			String name = null;
			String cn = VisualPathBuilderLib.Utils.CertUtils.GetCommonName(c.BCCertificate);
			if(c.IsDummy)
			{
				return ("Could not discover this issuer certificate.  It has not been provided and cannot be found from the local store or http AIA extension.");
			}
			else
			{
				if(cn == null || cn.Length == 0)
				{
					name = c.BCCertificate.SubjectDN.ToString();
				}
				else
				{
					name = cn;
				}
			}
			return name;
		}

		/// <summary>
		/// Takes the text between the first '[' and the first ']'. For "a[bc]", l=1 and r=4, so
		/// Substring(2, 2) gives "bc". Names without both brackets return null.
		/// </summary>
		private VPCertificate getCertificate(string name)
		{
			int l = name.IndexOf('[');
			int r = name.IndexOf(']');
			if(l == -1 || r == -1)
			{
				return null;
			}

			string certName = name.Substring(l+1, (r-1)-l);
			// This is a linear scan that returns the first certificate whose issuer DN plus serial
			// matches the key. If two entries share a key, the earlier one in the list wins.
			foreach(VPCertificate cert in m_certs)
			{
				if(((cert.BCCertificate.IssuerDN.ToString() + cert.BCCertificate.SerialNumber.ToString()) == certName))
				{
					return cert;
				}
				
			}
			return null;
		}

		/// <summary>
		/// The name of the clicked control is the only link back to the certificate. A missing key,
		/// or no match in m_certs, makes the double-click a no-op.
		/// </summary>
		private void certificatePanel_DoubleClick(object sender, EventArgs e)
		{
			if(sender == null)
			{
				return;
			}

			VPCertificate cert = getCertificate(((Control)sender).Name);
			if(cert == null)
			{
				return;
			}

			Utils.Certs.ShowCert(cert.BCCertificate);
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void DisplayForm_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the ImageList created in InitializeComponent. It is disposed only on
			// an explicit Dispose, not during finalization.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}		
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayForm));
			this.topPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.closeButton = new System.Windows.Forms.Button();
			this.drawingPanel = new System.Windows.Forms.Panel();
			this.certificatePanelImageList = new System.Windows.Forms.ImageList(this.components);
			this.topPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.BackColor = System.Drawing.Color.White;
			this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.topPanel.Controls.Add(this.label2);
			this.topPanel.Controls.Add(this.label1);
			this.topPanel.Controls.Add(this.panel1);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Margin = new System.Windows.Forms.Padding(2);
			this.topPanel.Name = "topPanel";
			this.topPanel.Padding = new System.Windows.Forms.Padding(2);
			this.topPanel.Size = new System.Drawing.Size(392, 42);
			this.topPanel.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(56, 23);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(171, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Double click a certificate to display";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(56, 6);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(178, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "Certificate Path Display";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(2, 2);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(50, 36);
			this.panel1.TabIndex = 0;
			// 
			// bottomPanel
			// 
			this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.bottomPanel.Controls.Add(this.closeButton);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 534);
			this.bottomPanel.Margin = new System.Windows.Forms.Padding(2);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Padding = new System.Windows.Forms.Padding(6);
			this.bottomPanel.Size = new System.Drawing.Size(392, 41);
			this.bottomPanel.TabIndex = 1;
			// 
			// closeButton
			// 
			this.closeButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.closeButton.Location = new System.Drawing.Point(300, 6);
			this.closeButton.Margin = new System.Windows.Forms.Padding(2);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(84, 27);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// drawingPanel
			// 
			this.drawingPanel.AutoScroll = true;
			this.drawingPanel.BackColor = System.Drawing.Color.White;
			this.drawingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.drawingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.drawingPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawingPanel.Location = new System.Drawing.Point(0, 42);
			this.drawingPanel.Margin = new System.Windows.Forms.Padding(2);
			this.drawingPanel.Name = "drawingPanel";
			this.drawingPanel.Size = new System.Drawing.Size(392, 492);
			this.drawingPanel.TabIndex = 2;
			// 
			// certificatePanelImageList
			// 
			this.certificatePanelImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("certificatePanelImageList.ImageStream")));
			this.certificatePanelImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.certificatePanelImageList.Images.SetKeyName(0, "certborder.jpg");
			this.certificatePanelImageList.Images.SetKeyName(1, "greenTick.jpg");
			this.certificatePanelImageList.Images.SetKeyName(2, "redCross.jpg");
			this.certificatePanelImageList.Images.SetKeyName(3, "up_arrow.jpg");
			this.certificatePanelImageList.Images.SetKeyName(4, "yellow_question_mark.jpg");
			this.certificatePanelImageList.Images.SetKeyName(5, "certborder2.jpg");
			this.certificatePanelImageList.Images.SetKeyName(6, "certborder.gif");
			this.certificatePanelImageList.Images.SetKeyName(7, "up_arrow2.jpg");
			// 
			// DisplayForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 575);
			this.Controls.Add(this.drawingPanel);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.topPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(400, 1024);
			this.MinimumSize = new System.Drawing.Size(400, 250);
			this.Name = "DisplayForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Teltalin Visual Path Builder";
			this.Load += new System.EventHandler(this.DisplayForm_Load);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);


		}
		#endregion

		
	}
}
