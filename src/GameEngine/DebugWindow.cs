/*
 * A fixed tool window that shows debug text in a multiline box, with a Clear button that empties
 * it; the controls are created and laid out by InitializeComponent when the window is constructed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GameEngine {
    public class DebugWindow : Form {
        private System.ComponentModel.IContainer components = null;
        private Button button_clear;
        private TextBox debugList;

        public DebugWindow() {
            InitializeComponent();
        }

        private void button_clear_Click(object sender, EventArgs e) {
            Clear();
        }

        public void Clear() {
            debugList.Text = "";
        }
        
        public void AddLine(string text) {
            // Prepends the text, so the newest line appears at the top; the box's whole text is
            // rebuilt on every call.
            debugList.Text = text + "\r\n" + debugList.Text;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.button_clear = new Button();
            this.debugList = new TextBox();
            this.SuspendLayout();
            // 
            // button_clear
            // 
            this.button_clear.Location = new Point(12, 12);
            this.button_clear.Name = "button_clear";
            this.button_clear.Size = new Size(90, 35);
            this.button_clear.TabIndex = 1;
            this.button_clear.Text = "Clear";
            this.button_clear.UseVisualStyleBackColor = true;
            this.button_clear.Click += new EventHandler(this.button_clear_Click);
            // 
            // debugList
            // 
            this.debugList.Location = new Point(12, 53);
            this.debugList.Multiline = true;
            this.debugList.Name = "debugList";
            this.debugList.Size = new Size(534, 434);
            this.debugList.TabIndex = 2;
            // 
            // DebugWindow
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(558, 499);
            this.Controls.Add(this.debugList);
            this.Controls.Add(this.button_clear);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "DebugWindow";
            this.Text = "Debug";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
