using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace BlimpControlPanel
{
	/// <summary>
	/// Summary description for SaveFileDialog.
	/// </summary>
	public class SaveFileDialogKLM : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnConvert;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox tbNMEAFilename;
		private System.Windows.Forms.Button btnBrowseNMEAData;
		private System.Windows.Forms.Label lblPathFile;
		private System.Windows.Forms.Label lblTimeFilename;
		private System.Windows.Forms.Button btnBrowseKmlFile;
		private System.Windows.Forms.TextBox tbKMLFilename;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbPathname;
		private System.Collections.ArrayList latLongAltArray;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnConvert = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbNMEAFilename = new System.Windows.Forms.TextBox();
			this.btnBrowseNMEAData = new System.Windows.Forms.Button();
			this.lblPathFile = new System.Windows.Forms.Label();
			this.lblTimeFilename = new System.Windows.Forms.Label();
			this.btnBrowseKmlFile = new System.Windows.Forms.Button();
			this.tbKMLFilename = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbPathname = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnConvert
			// 
			this.btnConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnConvert.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnConvert.Location = new System.Drawing.Point(135, 157);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new System.Drawing.Size(75, 23);
			this.btnConvert.TabIndex = 0;
			this.btnConvert.Text = "Convert";
			this.btnConvert.UseVisualStyleBackColor = true;
			this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 157);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// tbNMEAFilename
			// 
			this.tbNMEAFilename.Location = new System.Drawing.Point(13, 25);
			this.tbNMEAFilename.Name = "tbNMEAFilename";
			this.tbNMEAFilename.Size = new System.Drawing.Size(356, 20);
			this.tbNMEAFilename.TabIndex = 2;
			// 
			// btnBrowseNMEAData
			// 
			this.btnBrowseNMEAData.Location = new System.Drawing.Point(376, 24);
			this.btnBrowseNMEAData.Name = "btnBrowseNMEAData";
			this.btnBrowseNMEAData.Size = new System.Drawing.Size(75, 23);
			this.btnBrowseNMEAData.TabIndex = 3;
			this.btnBrowseNMEAData.Text = "Browse...";
			this.btnBrowseNMEAData.UseVisualStyleBackColor = true;
			this.btnBrowseNMEAData.Click += new System.EventHandler(this.btnBrowseNMEAData_Click);
			// 
			// lblPathFile
			// 
			this.lblPathFile.AutoSize = true;
			this.lblPathFile.Location = new System.Drawing.Point(13, 6);
			this.lblPathFile.Name = "lblPathFile";
			this.lblPathFile.Size = new System.Drawing.Size(86, 13);
			this.lblPathFile.TabIndex = 4;
			this.lblPathFile.Text = "NMEA Filename:";
			// 
			// lblTimeFilename
			// 
			this.lblTimeFilename.AutoSize = true;
			this.lblTimeFilename.Location = new System.Drawing.Point(13, 57);
			this.lblTimeFilename.Name = "lblTimeFilename";
			this.lblTimeFilename.Size = new System.Drawing.Size(77, 13);
			this.lblTimeFilename.TabIndex = 7;
			this.lblTimeFilename.Text = "KML Filename:";
			// 
			// btnBrowseKmlFile
			// 
			this.btnBrowseKmlFile.Location = new System.Drawing.Point(376, 75);
			this.btnBrowseKmlFile.Name = "btnBrowseKmlFile";
			this.btnBrowseKmlFile.Size = new System.Drawing.Size(75, 23);
			this.btnBrowseKmlFile.TabIndex = 6;
			this.btnBrowseKmlFile.Text = "Browse...";
			this.btnBrowseKmlFile.UseVisualStyleBackColor = true;
			this.btnBrowseKmlFile.Click += new System.EventHandler(this.btnBrowseKmlFile_Click);
			// 
			// tbKMLFilename
			// 
			this.tbKMLFilename.Location = new System.Drawing.Point(13, 76);
			this.tbKMLFilename.Name = "tbKMLFilename";
			this.tbKMLFilename.Size = new System.Drawing.Size(356, 20);
			this.tbKMLFilename.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "Path Name:";
			// 
			// tbPathname
			// 
			this.tbPathname.Location = new System.Drawing.Point(14, 127);
			this.tbPathname.Name = "tbPathname";
			this.tbPathname.Size = new System.Drawing.Size(356, 20);
			this.tbPathname.TabIndex = 8;
			this.tbPathname.Text = "Vehicle Path";
			// 
			// SaveFileDialogKLM
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(461, 192);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbPathname);
			this.Controls.Add(this.lblTimeFilename);
			this.Controls.Add(this.btnBrowseKmlFile);
			this.Controls.Add(this.tbKMLFilename);
			this.Controls.Add(this.lblPathFile);
			this.Controls.Add(this.btnBrowseNMEAData);
			this.Controls.Add(this.tbNMEAFilename);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnConvert);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveFileDialogKLM";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Save File";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public SaveFileDialogKLM()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			latLongAltArray = new ArrayList();

		}

		private void btnBrowseNMEAData_Click(object sender, System.EventArgs e)
		{
			// Filter out anything that is not a .txt file
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "*.txt";
			openFileDialog.Filter = "Text (*.txt)|*.txt|All Files (*.*)|*.*";
			openFileDialog.AddExtension = true;

			DialogResult result = openFileDialog.ShowDialog();

			if(result == DialogResult.OK)
			{
				this.tbNMEAFilename.Text = openFileDialog.FileName;
			}
		}

		private void btnBrowseKmlFile_Click(object sender, System.EventArgs e)
		{
			// Filter out anything that is not a .kml file
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "KML File(*.kml)|*.kml|All Files (*.*)|*.*";
			saveFileDialog.FileName = "test.kml";

			if(saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.tbKMLFilename.Text = saveFileDialog.FileName;
			}
			
		}

		private void btnConvert_Click(object sender, System.EventArgs e)
		{
			// A missing input file returns without a message or any output file.
			if(!File.Exists(tbNMEAFilename.Text))
			{
				return;
			}

			StreamReader inputFile = new StreamReader(new FileStream(tbNMEAFilename.Text, FileMode.Open));

			String dataLine = "";
			bool dataValid = false;
			// Lines before the first GSA message that reports a fix are skipped. Once one does,
			// every later line goes to ParseDataLine and GSA lines are no longer checked, so
			// dataValid stays true for the rest of the file.
			while(!inputFile.EndOfStream)
			{
          		dataLine = inputFile.ReadLine();
                
				if(dataValid == true)
				{
					ParseDataLine(dataLine.Split(','));
				}

					else if (dataLine.StartsWith("$GPGSA"))
				{
					dataValid = ParseGPGSAMessage(dataLine, dataValid);
				}
			}

			inputFile.Close();

			xmlParsing saveFile = new xmlParsing();

			saveFile.saveKMLData(tbKMLFilename.Text, tbPathname.Text, latLongAltArray, new ProgressBar(), false);

			MessageBox.Show(this, "Conversion Complete", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private bool ParseGPGSAMessage(String dataLine, bool dataValid)
		{
			String satelites = dataLine;
			String[] data = satelites.Split(',');

			// Only an 18-field GSA sentence changes the state; field 2 of "2" or "3" counts as a
			// fix. Any other length keeps the previous state.
			if(data.Length == 18)
			{
				if((data[2] == "2") || (data[2] == "3"))
				{
					// Data Valid
					return true;
				}
				else
				{
					// Data Invalid
					return false;
				}
			}

			return dataValid;
		}

		private void ParseDataLine(String [] dataLine)
		{
			if(dataLine[0] == "$GPGGA")
			{
				// Only complete 15-field GGA sentences with a matching checksum become samples.
				if(dataLine.Length == 15 && CheckSumValid(dataLine))
				{
					Utilities utility = new Utilities();
					// Each sample is one comma-separated string: date, time, longitude, latitude,
					// feet. Longitude comes before latitude.
					latLongAltArray.Add(utility.FormatDate(dataLine[9])  + ", " +
										utility.FormatTime(dataLine[1])  + ", " +
										utility.ConvertLongitude(dataLine[4], dataLine[5])  + ", " +
						                utility.ConvertLatitude(dataLine[2], dataLine[3]) + ", "+
										utility.ConvertMetersToFeet(dataLine[9]));
				}
			}
		}

		/// <summary>
		/// XORs every character of every field except '$', up to the '*'; the characters after '*'
		/// in that field are read as the received checksum in hex.
		/// </summary>
		public bool CheckSumValid(String [] dataLine)
		{
			byte calculatedChecksum = 0;
			String recievedChecksumString = "";

			for(int i = 0;i < dataLine.Length;i++)
			{
				for(int j = 0; j < dataLine[i].ToCharArray().Length;j++)
				{
					if(dataLine[i].ToCharArray()[j] != '$')
					{
						if(dataLine[i].ToCharArray()[j] != '*')
						{
							calculatedChecksum ^= (byte)dataLine[i].ToCharArray()[j];
						}
						else
						{
							j++;
							for(; j < dataLine[i].Length;j++)
							{
								recievedChecksumString += dataLine[i].ToCharArray()[j];
							}
							break;
						}
					}
				}
			}
			
			int recievedChecksum = 0;

			bool converted = Int32.TryParse(recievedChecksumString, System.Globalization.NumberStyles.HexNumber, null, out recievedChecksum);

			// A line with no '*' or a non-hex checksum leaves converted false, so it fails even
			// when the XOR happens to equal zero.
			if(calculatedChecksum == recievedChecksum)
			{
				return converted;
			}

			return false;
		}
	}
}
