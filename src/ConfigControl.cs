/*
 * Builds a Windows Forms settings pane with three switches. LoadConfig fills the switches from a
 * serialized Configuration string, and SaveConfig turns them back into one. Both constructors
 * build the control tree first and then apply branding. UpdateLabels is marked as a brandable
 * method and has branding keys on its parameters. It shows or hides the beta notes and whole
 * setting rows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UC.Common;
using UC.Common.Addin;
using UC.Common.Addin.Graph;
using UC.Common.Branding;
using UC.Common.Extensions;
using UC.Common.Windows;
using UC.Common.Windows.Addin;
using UC.Common.Windows.Controls;
using UC.Common.Windows.Extensions;

namespace Addin.Graph
{
    [BrandableProperty("Font", "ConfigPaneFont", Ordinal = 0)]
    [BrandableField("Font", "ConfigPaneSubHeaderFont", "headingLabel", Ordinal = 1)]
    [BrandableField("BackColorChecked", "GeneralCheckboxSliderBackgroundColor", "useForPresenceCheckBox", "allowCallsCheckBox", "pubOnACallCheckBox")]
    public class ConfigControl : WindowsAddinConfigControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private NewCheckBox useForPresenceCheckBox;
        private Label headingLabel;
        private Label allowCallsLabel;
        private NewCheckBox allowCallsCheckBox;
        private NewCheckBox pubOnACallCheckBox;
        private FlowLayoutPanel useForPresFlowLayoutPanel;
        private Label useForPresenceLabel;
        private Label betaLabel1;
        private FlowLayoutPanel pubStatFlowLayoutPanel;
        private Label publishStatLabel;
        private Label betaLabel2;

        public ConfigControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the fields named in the class's branding
            // attributes already exist.
            this.ApplyBranding();
        }

        [BrandableMethod()]
        private void UpdateLabels([Brandable("GraphBetaBoolean")] bool useBeta, [Brandable("GraphCallingOnlyBoolean")] bool callingOnly, [Brandable("ExcludeTelephonyDevicesStringArray")] DeviceType[] exclude)
        {
            if (useBeta)
                betaLabel1.Visible = betaLabel2.Visible = true;
            else
                betaLabel1.Visible = betaLabel2.Visible = false;

            // When callingOnly is true, the presence and publish rows are hidden, both the label
            // panel and the checkbox. Only the calls row can remain.
            pubStatFlowLayoutPanel.Visible = pubOnACallCheckBox.Visible = !callingOnly;
            useForPresFlowLayoutPanel.Visible = useForPresenceCheckBox.Visible = !callingOnly;
            // The calls row is hidden whenever the excluded device types contain MICROSOFT_TEAMS,
            // independent of callingOnly.
            allowCallsLabel.Visible = allowCallsCheckBox.Visible = !exclude.Contains(DeviceType.MICROSOFT_TEAMS);
        }

        public ConfigControl(GraphAddin addin)
            : base(addin)
        {
            InitializeComponent();
            this.ApplyBranding();
        }

        public override string SaveConfig()
        {
            // Each checkbox maps to exactly one Configuration flag. LoadConfig reads the same
            // three flags back in reverse.
            var cfg = new Configuration
            {
                FetchAvailability = useForPresenceCheckBox.Checked,
                AllowCalls = allowCallsCheckBox.Checked,
                PublishOnACall = pubOnACallCheckBox.Checked
            };

            return cfg.Save();
        }

        public override void LoadConfig(string config)
        {
            var cfg = Configuration.Load(config);
            useForPresenceCheckBox.Checked = cfg.FetchAvailability;
            allowCallsCheckBox.Checked = cfg.AllowCalls;
            pubOnACallCheckBox.Checked = cfg.PublishOnACall;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer one-column table stacks the heading above the inner table. The inner table has
        /// three rows, each with a label panel in the stretching left column and a right-anchored
        /// checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.useForPresenceCheckBox = new NewCheckBox();
            this.allowCallsCheckBox = new NewCheckBox();
            this.allowCallsLabel = new Label();
            this.pubOnACallCheckBox = new NewCheckBox();
            this.useForPresFlowLayoutPanel = new FlowLayoutPanel();
            this.useForPresenceLabel = new Label();
            this.betaLabel1 = new Label();
            this.pubStatFlowLayoutPanel = new FlowLayoutPanel();
            this.publishStatLabel = new Label();
            this.betaLabel2 = new Label();
            this.headingLabel = new Label();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.useForPresFlowLayoutPanel.SuspendLayout();
            this.pubStatFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.headingLabel, 0, 0);
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(423, 84);
            this.tableLayoutPanel2.TabIndex = 17;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.useForPresenceCheckBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.allowCallsCheckBox, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.allowCallsLabel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.pubOnACallCheckBox, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.useForPresFlowLayoutPanel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.pubStatFlowLayoutPanel, 0, 2);
            this.tableLayoutPanel3.Location = new Point(10, 21);
            this.tableLayoutPanel3.Margin = new Padding(10, 0, 10, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new Size(403, 63);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // useForPresenceCheckBox
            // 
            this.useForPresenceCheckBox.Anchor = AnchorStyles.Right;
            this.useForPresenceCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.useForPresenceCheckBox.Location = new Point(388, 3);
            this.useForPresenceCheckBox.Margin = new Padding(0);
            this.useForPresenceCheckBox.Name = "useForPresenceCheckBox";
            this.useForPresenceCheckBox.TabIndex = 0;
            this.useForPresenceCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowCallsCheckBox
            // 
            this.allowCallsCheckBox.Anchor = AnchorStyles.Right;
            this.allowCallsCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.allowCallsCheckBox.Location = new Point(388, 24);
            this.allowCallsCheckBox.Margin = new Padding(0);
            this.allowCallsCheckBox.Name = "allowCallsCheckBox";
            this.allowCallsCheckBox.TabIndex = 14;
            this.allowCallsCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowCallsLabel
            // 
            this.allowCallsLabel.Anchor = AnchorStyles.Left;
            this.allowCallsLabel.AutoSize = true;
            this.allowCallsLabel.Location = new Point(10, 25);
            this.allowCallsLabel.Margin = new Padding(10, 4, 10, 4);
            this.allowCallsLabel.Name = "allowCallsLabel";
            this.allowCallsLabel.Size = new Size(112, 13);
            this.allowCallsLabel.TabIndex = 13;
            this.allowCallsLabel.Text = "Allow calls to be made";
            // 
            // pubOnACallCheckBox
            // 
            this.pubOnACallCheckBox.Anchor = AnchorStyles.Right;
            this.pubOnACallCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.pubOnACallCheckBox.Location = new Point(388, 45);
            this.pubOnACallCheckBox.Margin = new Padding(0);
            this.pubOnACallCheckBox.Name = "pubOnACallCheckBox";
            this.pubOnACallCheckBox.TabIndex = 14;
            this.pubOnACallCheckBox.UseVisualStyleBackColor = true;
            // 
            // useForPresFlowLayoutPanel
            // 
            this.useForPresFlowLayoutPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.useForPresFlowLayoutPanel.AutoSize = true;
            this.useForPresFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.useForPresFlowLayoutPanel.Controls.Add(this.useForPresenceLabel);
            this.useForPresFlowLayoutPanel.Controls.Add(this.betaLabel1);
            this.useForPresFlowLayoutPanel.Location = new Point(0, 0);
            this.useForPresFlowLayoutPanel.Margin = new Padding(0);
            this.useForPresFlowLayoutPanel.Name = "useForPresFlowLayoutPanel";
            this.useForPresFlowLayoutPanel.Size = new Size(388, 21);
            this.useForPresFlowLayoutPanel.TabIndex = 15;
            this.useForPresFlowLayoutPanel.WrapContents = false;
            // 
            // useForPresenceLabel
            // 
            this.useForPresenceLabel.Anchor = AnchorStyles.Left;
            this.useForPresenceLabel.AutoSize = true;
            this.useForPresenceLabel.Location = new Point(10, 4);
            this.useForPresenceLabel.Margin = new Padding(10, 4, 0, 4);
            this.useForPresenceLabel.Name = "useForPresenceLabel";
            this.useForPresenceLabel.Size = new Size(88, 13);
            this.useForPresenceLabel.TabIndex = 13;
            this.useForPresenceLabel.Text = "Use for presence";
            // 
            // betaLabel1
            // 
            this.betaLabel1.Anchor = AnchorStyles.Left;
            this.betaLabel1.AutoSize = true;
            this.betaLabel1.Location = new Point(98, 4);
            this.betaLabel1.Margin = new Padding(0, 4, 0, 4);
            this.betaLabel1.Name = "betaLabel1";
            this.betaLabel1.Size = new Size(113, 13);
            this.betaLabel1.TabIndex = 14;
            this.betaLabel1.Text = "(Uses beta Graph API)";
            // 
            // pubStatFlowLayoutPanel
            // 
            this.pubStatFlowLayoutPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.pubStatFlowLayoutPanel.AutoSize = true;
            this.pubStatFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pubStatFlowLayoutPanel.Controls.Add(this.publishStatLabel);
            this.pubStatFlowLayoutPanel.Controls.Add(this.betaLabel2);
            this.pubStatFlowLayoutPanel.Location = new Point(0, 42);
            this.pubStatFlowLayoutPanel.Margin = new Padding(0);
            this.pubStatFlowLayoutPanel.Name = "pubStatFlowLayoutPanel";
            this.pubStatFlowLayoutPanel.Size = new Size(388, 21);
            this.pubStatFlowLayoutPanel.TabIndex = 15;
            this.pubStatFlowLayoutPanel.WrapContents = false;
            // 
            // publishStatLabel
            // 
            this.publishStatLabel.Anchor = AnchorStyles.Left;
            this.publishStatLabel.AutoSize = true;
            this.publishStatLabel.Location = new Point(10, 4);
            this.publishStatLabel.Margin = new Padding(10, 4, 0, 4);
            this.publishStatLabel.Name = "publishStatLabel";
            this.publishStatLabel.Size = new Size(117, 13);
            this.publishStatLabel.TabIndex = 13;
            this.publishStatLabel.Text = "Publish \"In a call\" state";
            // 
            // betaLabel2
            // 
            this.betaLabel2.Anchor = AnchorStyles.Left;
            this.betaLabel2.AutoSize = true;
            this.betaLabel2.Location = new Point(127, 4);
            this.betaLabel2.Margin = new Padding(0, 4, 0, 4);
            this.betaLabel2.Name = "betaLabel2";
            this.betaLabel2.Size = new Size(113, 13);
            this.betaLabel2.TabIndex = 14;
            this.betaLabel2.Text = "(Uses beta Graph API)";
            // 
            // headingLabel
            // 
            this.headingLabel.Anchor = AnchorStyles.Left;
            this.headingLabel.AutoSize = true;
            this.headingLabel.Location = new Point(10, 4);
            this.headingLabel.Margin = new Padding(10, 4, 10, 4);
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.Size = new Size(85, 13);
            this.headingLabel.TabIndex = 2;
            this.headingLabel.Text = "Microsoft Teams";
            // 
            // ConfigControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "ConfigControl";
            this.Size = new Size(423, 87);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.useForPresFlowLayoutPanel.ResumeLayout(false);
            this.useForPresFlowLayoutPanel.PerformLayout();
            this.pubStatFlowLayoutPanel.ResumeLayout(false);
            this.pubStatFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
