namespace PlistForensicsAnalyzer_Winform
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.label_ExtractPath = new System.Windows.Forms.Label();
            this.textBox_ExtractPath = new System.Windows.Forms.TextBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.button_Identification = new System.Windows.Forms.Button();
            this.button_Application = new System.Windows.Forms.Button();
            this.button_Network = new System.Windows.Forms.Button();
            this.button_Backup = new System.Windows.Forms.Button();
            this.button_AccessedContents = new System.Windows.Forms.Button();
            this.button_Environment = new System.Windows.Forms.Button();
            this.button_WebBrowser = new System.Windows.Forms.Button();
            this.button_Search = new System.Windows.Forms.Button();
            this.button_AppStore = new System.Windows.Forms.Button();
            this.button_ConnectedStorage = new System.Windows.Forms.Button();
            this.button_ConnectedDevice = new System.Windows.Forms.Button();
            this.button_Services = new System.Windows.Forms.Button();
            this.button_Drivers = new System.Windows.Forms.Button();
            this.richTextBox_Result = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // label_ExtractPath
            // 
            this.label_ExtractPath.AutoSize = true;
            this.label_ExtractPath.Location = new System.Drawing.Point(12, 15);
            this.label_ExtractPath.Name = "label_ExtractPath";
            this.label_ExtractPath.Size = new System.Drawing.Size(95, 12);
            this.label_ExtractPath.TabIndex = 0;
            this.label_ExtractPath.Text = "Extracted Folder";
            // 
            // textBox_ExtractPath
            // 
            this.textBox_ExtractPath.Location = new System.Drawing.Point(113, 12);
            this.textBox_ExtractPath.Name = "textBox_ExtractPath";
            this.textBox_ExtractPath.Size = new System.Drawing.Size(578, 21);
            this.textBox_ExtractPath.TabIndex = 1;
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(697, 10);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(75, 23);
            this.button_Browse.TabIndex = 2;
            this.button_Browse.Text = "Browse...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // button_Identification
            // 
            this.button_Identification.Location = new System.Drawing.Point(12, 45);
            this.button_Identification.Name = "button_Identification";
            this.button_Identification.Size = new System.Drawing.Size(130, 23);
            this.button_Identification.TabIndex = 3;
            this.button_Identification.Text = "Identification";
            this.button_Identification.UseVisualStyleBackColor = true;
            this.button_Identification.Click += new System.EventHandler(this.button_Identification_Click);
            // 
            // button_Application
            // 
            this.button_Application.Location = new System.Drawing.Point(12, 74);
            this.button_Application.Name = "button_Application";
            this.button_Application.Size = new System.Drawing.Size(130, 23);
            this.button_Application.TabIndex = 4;
            this.button_Application.Text = "Application";
            this.button_Application.UseVisualStyleBackColor = true;
            this.button_Application.Click += new System.EventHandler(this.button_Application_Click);
            // 
            // button_Network
            // 
            this.button_Network.Location = new System.Drawing.Point(12, 103);
            this.button_Network.Name = "button_Network";
            this.button_Network.Size = new System.Drawing.Size(130, 23);
            this.button_Network.TabIndex = 5;
            this.button_Network.Text = "Network";
            this.button_Network.UseVisualStyleBackColor = true;
            this.button_Network.Click += new System.EventHandler(this.button_Network_Click);
            // 
            // button_Backup
            // 
            this.button_Backup.Location = new System.Drawing.Point(12, 132);
            this.button_Backup.Name = "button_Backup";
            this.button_Backup.Size = new System.Drawing.Size(130, 23);
            this.button_Backup.TabIndex = 6;
            this.button_Backup.Text = "Backup";
            this.button_Backup.UseVisualStyleBackColor = true;
            this.button_Backup.Click += new System.EventHandler(this.button_Backup_Click);
            // 
            // button_AccessedContents
            // 
            this.button_AccessedContents.Location = new System.Drawing.Point(12, 161);
            this.button_AccessedContents.Name = "button_AccessedContents";
            this.button_AccessedContents.Size = new System.Drawing.Size(130, 23);
            this.button_AccessedContents.TabIndex = 7;
            this.button_AccessedContents.Text = "Accessed Contents";
            this.button_AccessedContents.UseVisualStyleBackColor = true;
            this.button_AccessedContents.Click += new System.EventHandler(this.button_AccessedContents_Click);
            // 
            // button_Environment
            // 
            this.button_Environment.Location = new System.Drawing.Point(12, 190);
            this.button_Environment.Name = "button_Environment";
            this.button_Environment.Size = new System.Drawing.Size(130, 23);
            this.button_Environment.TabIndex = 8;
            this.button_Environment.Text = "Environment";
            this.button_Environment.UseVisualStyleBackColor = true;
            this.button_Environment.Click += new System.EventHandler(this.button_Environment_Click);
            // 
            // button_WebBrowser
            // 
            this.button_WebBrowser.Location = new System.Drawing.Point(12, 219);
            this.button_WebBrowser.Name = "button_WebBrowser";
            this.button_WebBrowser.Size = new System.Drawing.Size(130, 23);
            this.button_WebBrowser.TabIndex = 9;
            this.button_WebBrowser.Text = "Web Browser";
            this.button_WebBrowser.UseVisualStyleBackColor = true;
            this.button_WebBrowser.Click += new System.EventHandler(this.button_WebBrowser_Click);
            // 
            // button_Search
            // 
            this.button_Search.Location = new System.Drawing.Point(12, 248);
            this.button_Search.Name = "button_Search";
            this.button_Search.Size = new System.Drawing.Size(130, 23);
            this.button_Search.TabIndex = 10;
            this.button_Search.Text = "Search";
            this.button_Search.UseVisualStyleBackColor = true;
            this.button_Search.Click += new System.EventHandler(this.button_Search_Click);
            // 
            // button_AppStore
            // 
            this.button_AppStore.Location = new System.Drawing.Point(12, 277);
            this.button_AppStore.Name = "button_AppStore";
            this.button_AppStore.Size = new System.Drawing.Size(130, 23);
            this.button_AppStore.TabIndex = 11;
            this.button_AppStore.Text = "App Store";
            this.button_AppStore.UseVisualStyleBackColor = true;
            this.button_AppStore.Click += new System.EventHandler(this.button_AppStore_Click);
            // 
            // button_ConnectedStorage
            // 
            this.button_ConnectedStorage.Location = new System.Drawing.Point(12, 306);
            this.button_ConnectedStorage.Name = "button_ConnectedStorage";
            this.button_ConnectedStorage.Size = new System.Drawing.Size(130, 23);
            this.button_ConnectedStorage.TabIndex = 12;
            this.button_ConnectedStorage.Text = "Connected Storage";
            this.button_ConnectedStorage.UseVisualStyleBackColor = true;
            this.button_ConnectedStorage.Click += new System.EventHandler(this.button_ConnectedStorage_Click);
            // 
            // button_ConnectedDevice
            // 
            this.button_ConnectedDevice.Location = new System.Drawing.Point(12, 335);
            this.button_ConnectedDevice.Name = "button_ConnectedDevice";
            this.button_ConnectedDevice.Size = new System.Drawing.Size(130, 23);
            this.button_ConnectedDevice.TabIndex = 13;
            this.button_ConnectedDevice.Text = "Connected Device";
            this.button_ConnectedDevice.UseVisualStyleBackColor = true;
            this.button_ConnectedDevice.Click += new System.EventHandler(this.button_ConnectedDevice_Click);
            // 
            // button_Services
            // 
            this.button_Services.Location = new System.Drawing.Point(12, 364);
            this.button_Services.Name = "button_Services";
            this.button_Services.Size = new System.Drawing.Size(130, 23);
            this.button_Services.TabIndex = 14;
            this.button_Services.Text = "Services";
            this.button_Services.UseVisualStyleBackColor = true;
            this.button_Services.Click += new System.EventHandler(this.button_Services_Click);
            // 
            // button_Drivers
            // 
            this.button_Drivers.Location = new System.Drawing.Point(12, 393);
            this.button_Drivers.Name = "button_Drivers";
            this.button_Drivers.Size = new System.Drawing.Size(130, 23);
            this.button_Drivers.TabIndex = 15;
            this.button_Drivers.Text = "Drivers";
            this.button_Drivers.UseVisualStyleBackColor = true;
            this.button_Drivers.Click += new System.EventHandler(this.button_Drivers_Click);
            // 
            // richTextBox_Result
            // 
            this.richTextBox_Result.Location = new System.Drawing.Point(148, 45);
            this.richTextBox_Result.Name = "richTextBox_Result";
            this.richTextBox_Result.ReadOnly = true;
            this.richTextBox_Result.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
            this.richTextBox_Result.Size = new System.Drawing.Size(624, 372);
            this.richTextBox_Result.TabIndex = 16;
            this.richTextBox_Result.Text = "";
            this.richTextBox_Result.WordWrap = false;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 429);
            this.Controls.Add(this.richTextBox_Result);
            this.Controls.Add(this.button_Drivers);
            this.Controls.Add(this.button_Services);
            this.Controls.Add(this.button_ConnectedDevice);
            this.Controls.Add(this.button_ConnectedStorage);
            this.Controls.Add(this.button_AppStore);
            this.Controls.Add(this.button_Search);
            this.Controls.Add(this.button_WebBrowser);
            this.Controls.Add(this.button_Environment);
            this.Controls.Add(this.button_AccessedContents);
            this.Controls.Add(this.button_Backup);
            this.Controls.Add(this.button_Network);
            this.Controls.Add(this.button_Application);
            this.Controls.Add(this.button_Identification);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.textBox_ExtractPath);
            this.Controls.Add(this.label_ExtractPath);
            this.Name = "MainWindow";
            this.Text = "Security";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_ExtractPath;
        private System.Windows.Forms.TextBox textBox_ExtractPath;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.Button button_Identification;
        private System.Windows.Forms.Button button_Application;
        private System.Windows.Forms.Button button_Network;
        private System.Windows.Forms.Button button_Backup;
        private System.Windows.Forms.Button button_AccessedContents;
        private System.Windows.Forms.Button button_Environment;
        private System.Windows.Forms.Button button_WebBrowser;
        private System.Windows.Forms.Button button_Search;
        private System.Windows.Forms.Button button_AppStore;
        private System.Windows.Forms.Button button_ConnectedStorage;
        private System.Windows.Forms.Button button_ConnectedDevice;
        private System.Windows.Forms.Button button_Services;
        private System.Windows.Forms.Button button_Drivers;
        private System.Windows.Forms.RichTextBox richTextBox_Result;
    }
}
