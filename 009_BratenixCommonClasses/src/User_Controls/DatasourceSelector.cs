/*
 * A DevExpress user control that offers a list of DataSourceInfo entries in a lookup editor and
 * shows status labels in a collapsible group below it. Callers fill the list with DataSources and
 * read it back with GetDataSources or GetSelectedDataSource. After a login, FillLogInInfo checks
 * the current user through PWSession calls, copies the name, description and email into the given
 * session, and writes the account and password to the registry. The editor's second button carries
 * a Tag of "LOGIN" or "LOGOUT": FillLogInInfo sets it, and the ButtonClick handler reads it to
 * switch the editor between the default and flat looks.
 */
using Bratenix.PWwrapper;
using Microsoft.Win32;
using DevExpress.Utils.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors.Controls;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using Bratenix.Common.Classes.GenericHelperFunctions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

namespace Bratenix.Common.Classes.User_Controls
{
    public class DatasourceSelector : DevExpress.XtraEditors.XtraUserControl, DevExpress.Utils.Controls.IXtraResizableControl
    {
        /// <summary>
        /// Backing fields for the public MinSize, MaxSize and IsCaptionVisible properties; the
        /// explicit IXtraResizableControl members below do not read them.
        /// </summary>
        private System.Drawing.Size minSize;
        private System.Drawing.Size maxSize;
        private bool isCaptionVisible;
        /// <summary>
        /// Holds the combined handlers of the Changed event; the add and remove accessors replace
        /// it only through Interlocked.CompareExchange.
        /// </summary>
        private System.EventHandler changedEvent;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPWStatus;
        public LookUpEdit lookUpEditDataSources;
        public DevExpress.XtraEditors.CheckEdit LogInAs;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem5;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemDatasourceAddress;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemIsAdmin;
        public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupUser;
        public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemLoggedIn;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemLogInType;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemPWExplorerVersion;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemAccount;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemDescription;
        public DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemEmail;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItemDataSources;


        /// <summary>
        /// Sets the flat look after InitializeComponent has created the editor, which is the same
        /// look the LOGOUT branch of the button handler applies; UpdateStyleSettings makes the new
        /// style take effect.
        /// </summary>
        public DatasourceSelector()
        {
            InitializeComponent();
            lookUpEditDataSources.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            lookUpEditDataSources.LookAndFeel.UseDefaultLookAndFeel = false;
            lookUpEditDataSources.LookAndFeel.UpdateStyleSettings();
        }
        /// <summary>
        /// A caller using the control through IXtraResizableControl gets these values: no caption,
        /// the layout root's MinSize, and a MaxSize of width 0 with the root's minimum height, so
        /// only the width may grow.
        /// </summary>
        bool DevExpress.Utils.Controls.IXtraResizableControl.IsCaptionVisible => false;
        System.Drawing.Size DevExpress.Utils.Controls.IXtraResizableControl.MinSize => layoutControl1.Root.MinSize;
        System.Drawing.Size DevExpress.Utils.Controls.IXtraResizableControl.MaxSize => new Size(0, layoutControl1.Root.MinSize.Height);
        
        /// <summary>
        /// Invokes the Changed handlers with this control as sender; with no subscribers it does
        /// nothing.
        /// </summary>
        public void RaiseChanged()
        {
            if (this.changedEvent != null)
            {
                this.changedEvent(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Plain stored values; reading the control through IXtraResizableControl returns the
        /// explicit members above instead.
        /// </summary>
        public System.Drawing.Size MinSize
        {
            get
            {
                return this.minSize;
            }
            set
            {
                this.minSize = value;
            }
        }
        public System.Drawing.Size MaxSize
        {
            get
            {
                return this.maxSize;
            }
            set
            {
                this.maxSize = value;
            }
        }
        public bool IsCaptionVisible
        {
            get
            {
                return this.isCaptionVisible;
            }
            set
            {
                this.isCaptionVisible = value;
            }
        }
        /// <summary>
        /// Each accessor reads the current delegate, builds the combined or reduced delegate, and
        /// swaps it in only if the field still holds what was read; otherwise it retries, so a
        /// subscribe or unsubscribe running at the same moment is not lost.
        /// </summary>
        public event System.EventHandler Changed
        {
            add
            {
                System.EventHandler eventHandler = this.changedEvent;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.changedEvent, (System.EventHandler)System.Delegate.Combine(eventHandler2, value), eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                System.EventHandler eventHandler = this.changedEvent;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.changedEvent, (System.EventHandler)System.Delegate.Remove(eventHandler2, value), eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Replaces the lookup's whole list; passing null leaves the editor with no items.
        /// </summary>
        public void DataSources(List<DataSourceInfo> dataSourceInfos)
        {
            lookUpEditDataSources.Properties.DataSource = dataSourceInfos;
        }
        /// <summary>
        /// Returns null if the editor's DataSource was set to something other than a
        /// List&lt;DataSourceInfo&gt;.
        /// </summary>
        public List<DataSourceInfo> GetDataSources()
        {
            return lookUpEditDataSources.Properties.DataSource as List<DataSourceInfo>;
        }
        /// <summary>
        /// Returns null when nothing is selected or the edit value is not a DataSourceInfo.
        /// </summary>
        public DataSourceInfo GetSelectedDataSource()
        {
            return lookUpEditDataSources.EditValue as DataSourceInfo;
        }
        public void FillLogInInfo(PWSession pwsession)
        {
            // A user id of 0 counts as failure: the error is shown, the active datasource is
            // logged out, the API is uninitialized, and pwsession is left unchanged.
            int userID = PWSession.aaApi_GetCurrentUserId();
            if (userID == 0)
            {
                PWMessage.ShowPWError();
                PWSession.aaApi_LogoutByHandle(PWConnection.aaApi_GetActiveDatasource());
                PWSession.aaApi_Uninitialize();
                return;
            }
            // Buttons[1] is the "Log In" glyph button; retagging it "LOGOUT" makes the next click
            // on it take the LOGOUT branch of lookUpEditDataSources_ButtonClick. This happens
            // before SelectUser, so the button already reads LOGOUT if that call fails.
            lookUpEditDataSources.Properties.Buttons[1].Tag = "LOGOUT";
            lookUpEditDataSources.Properties.Buttons[1].Caption = "LOGOUT";

            // The user-property reads below return data for the selected user, so SelectUser must
            // return 1 first; any other result shows the error and stores nothing.
            if (PWSession.aaApi_SelectUser(userID) != 1)
            {
                PWMessage.ShowPWError();
                return;
            }

            pwsession.UserInfo.Name = PWSession.aaApi_GetUserStringProperty(PWConstants.UserProperty.CURRENT_USER_NAME, 0);
            pwsession.UserInfo.Description = PWSession.aaApi_GetUserStringProperty(PWConstants.UserProperty.CURRENT_USER_USER_DESCRIPTION, 0);
            pwsession.UserInfo.Email = PWSession.aaApi_GetUserStringProperty(PWConstants.UserProperty.CURRENT_USER_EMAIL, 0);
            
            // The account name is written from the value just read, so it matches
            // pwsession.UserInfo.Name.
            CommonWindowsRegistry.SetValue("Account", pwsession.UserInfo.Name, RegistryValueKind.String);
            // The temporary password is kept encrypted for this Windows user (DPAPI), not as plain text.
            CommonWindowsRegistry.SetValue("TempPassword", pwsession.Password == null ? null : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pwsession.Password), null, DataProtectionScope.CurrentUser)), RegistryValueKind.String);
        }

        private void layoutControlGroupPWStatus_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Each new Font is built from the group's current font with only the style changed.
        /// Expanded gives bold, collapsed gives regular, and both cases raise Changed.
        /// </summary>
        private void layoutControlGroupPWStatus_Click(object sender, EventArgs e)
        {
            if (layoutControlGroupPWStatus.Expanded == true)
            {
                layoutControlGroupPWStatus.AppearanceGroup.Font = new System.Drawing.Font(layoutControlGroupPWStatus.AppearanceGroup.Font, FontStyle.Bold);
                RaiseChanged();
            }
            else
            {
                layoutControlGroupPWStatus.AppearanceGroup.Font = new System.Drawing.Font(layoutControlGroupPWStatus.AppearanceGroup.Font, FontStyle.Regular);
                RaiseChanged();
            }
            // Without UseFont the group ignores AppearanceGroup.Font and keeps its default font.
            layoutControlGroupPWStatus.AppearanceGroup.Options.UseFont = true;
        }

        #region Navigation

        private void lookUpEditDataSources_EditValueChanged(object sender, EventArgs e)
        {
            
        }

        private void lookUpEditDataSources_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The Combo button has no Tag, so opening the drop-down returns here.
            if(e.Button.Tag is null)
            {
                return;
            }
            // "LOGIN" switches to the default look and stops forcing the button's white fore
            // color. The Tag itself is left unchanged; FillLogInInfo later sets it to "LOGOUT".
            if (e.Button.Tag.ToString() == "LOGIN")
            {
                lookUpEditDataSources.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
                lookUpEditDataSources.LookAndFeel.UseDefaultLookAndFeel = true;
                lookUpEditDataSources.Properties.Buttons[1].Appearance.Options.UseForeColor = false;
                lookUpEditDataSources.LookAndFeel.UpdateStyleSettings();

                // Resets the wait cursor to the normal arrow.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else if (e.Button.Tag.ToString() == "LOGOUT")
            {
                lookUpEditDataSources.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
                lookUpEditDataSources.LookAndFeel.UseDefaultLookAndFeel = false;
                lookUpEditDataSources.Properties.Buttons[1].Appearance.Options.UseForeColor = true;
                lookUpEditDataSources.LookAndFeel.UpdateStyleSettings();
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created parts; it is null when the designer added none
            // that need disposing.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatasourceSelector));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.LogInAs = new DevExpress.XtraEditors.CheckEdit();
            this.lookUpEditDataSources = new DevExpress.XtraEditors.LookUpEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupPWStatus = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItemLoggedIn = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemLogInType = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemPWExplorerVersion = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlGroupUser = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItemAccount = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemDescription = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemEmail = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItem5 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemDatasourceAddress = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemIsAdmin = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItemDataSources = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogInAs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDataSources.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPWStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemLoggedIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemLogInType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemPWExplorerVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemDatasourceAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemIsAdmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.LogInAs);
            this.layoutControl1.Controls.Add(this.lookUpEditDataSources);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1188, 542, 650, 400);
            this.layoutControl1.OptionsFocus.MoveFocusRightToLeft = false;
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1003, 85);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // LogInAs
            // 
            this.LogInAs.Location = new System.Drawing.Point(900, 27);
            this.LogInAs.Name = "LogInAs";
            this.LogInAs.Properties.Caption = "Log in as";
            this.LogInAs.Size = new System.Drawing.Size(101, 20);
            this.LogInAs.StyleController = this.layoutControl1;
            this.LogInAs.TabIndex = 21;
            // 
            // lookUpEditDataSources
            // 
            this.lookUpEditDataSources.Location = new System.Drawing.Point(2, 23);
            this.lookUpEditDataSources.Name = "lookUpEditDataSources";
            this.lookUpEditDataSources.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lookUpEditDataSources.Properties.Appearance.Options.UseFont = true;
            this.lookUpEditDataSources.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lookUpEditDataSources.Properties.AppearanceDropDown.Options.UseFont = true;
            editorButtonImageOptions1.Image = global::Bratenix.Common.Classes.Properties.Resources.login_16x16;
            editorButtonImageOptions1.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.SteelBlue;
            serializableAppearanceObject1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            serializableAppearanceObject1.FontStyleDelta = System.Drawing.FontStyle.Bold;
            serializableAppearanceObject1.ForeColor = System.Drawing.Color.White;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject1.Options.UseFont = true;
            serializableAppearanceObject1.Options.UseForeColor = true;
            editorButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            this.lookUpEditDataSources.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Log In", 150, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Log In to the selected datasource", "LOGIN", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, false, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Settings", "SETTINGS", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.lookUpEditDataSources.Size = new System.Drawing.Size(894, 24);
            this.lookUpEditDataSources.StyleController = this.layoutControl1;
            this.lookUpEditDataSources.TabIndex = 5;
            this.lookUpEditDataSources.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lookUpEditDataSources_ButtonClick);
            this.lookUpEditDataSources.EditValueChanged += new System.EventHandler(this.lookUpEditDataSources_EditValueChanged);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = "Root";
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupPWStatus,
            this.layoutControlItemDataSources,
            this.emptySpaceItem1,
            this.layoutControlItem1,
            this.emptySpaceItem7});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(1003, 85);
            this.Root.TextVisible = false;
            // 
            // layoutControlGroupPWStatus
            // 
            this.layoutControlGroupPWStatus.CustomizationFormText = "Status";
            this.layoutControlGroupPWStatus.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            this.layoutControlGroupPWStatus.ExpandButtonVisible = true;
            this.layoutControlGroupPWStatus.Expanded = false;
            this.layoutControlGroupPWStatus.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleLabelItemLoggedIn,
            this.simpleLabelItemLogInType,
            this.simpleLabelItemPWExplorerVersion,
            this.layoutControlGroupUser,
            this.layoutControlGroup2});
            this.layoutControlGroupPWStatus.Location = new System.Drawing.Point(0, 49);
            this.layoutControlGroupPWStatus.Name = "layoutControlGroupPWStatus";
            this.layoutControlGroupPWStatus.Size = new System.Drawing.Size(898, 36);
            this.layoutControlGroupPWStatus.Text = "Status";
            this.layoutControlGroupPWStatus.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.layoutControlGroupPWStatus_CustomButtonClick);
            this.layoutControlGroupPWStatus.Click += new System.EventHandler(this.layoutControlGroupPWStatus_Click);
            // 
            // simpleLabelItemLoggedIn
            // 
            this.simpleLabelItemLoggedIn.AllowHotTrack = false;
            this.simpleLabelItemLoggedIn.CustomizationFormText = "Not Logged in";
            this.simpleLabelItemLoggedIn.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItemLoggedIn.Name = "simpleLabelItemLoggedIn";
            this.simpleLabelItemLoggedIn.Size = new System.Drawing.Size(871, 17);
            this.simpleLabelItemLoggedIn.Text = "Not Logged in";
            this.simpleLabelItemLoggedIn.TextSize = new System.Drawing.Size(138, 13);
            // 
            // simpleLabelItemLogInType
            // 
            this.simpleLabelItemLogInType.AllowHotTrack = false;
            this.simpleLabelItemLogInType.CustomizationFormText = "Log in Type:";
            this.simpleLabelItemLogInType.Location = new System.Drawing.Point(0, 17);
            this.simpleLabelItemLogInType.Name = "simpleLabelItemLogInType";
            this.simpleLabelItemLogInType.Size = new System.Drawing.Size(871, 17);
            this.simpleLabelItemLogInType.Text = "Log in Type:";
            this.simpleLabelItemLogInType.TextSize = new System.Drawing.Size(138, 13);
            // 
            // simpleLabelItemPWExplorerVersion
            // 
            this.simpleLabelItemPWExplorerVersion.AllowHotTrack = false;
            this.simpleLabelItemPWExplorerVersion.CustomizationFormText = "ProjectWise Explorer Version";
            this.simpleLabelItemPWExplorerVersion.Location = new System.Drawing.Point(0, 34);
            this.simpleLabelItemPWExplorerVersion.Name = "simpleLabelItemPWExplorerVersion";
            this.simpleLabelItemPWExplorerVersion.Size = new System.Drawing.Size(871, 17);
            this.simpleLabelItemPWExplorerVersion.Text = "ProjectWise Explorer Version";
            this.simpleLabelItemPWExplorerVersion.TextSize = new System.Drawing.Size(138, 13);
            // 
            // layoutControlGroupUser
            // 
            this.layoutControlGroupUser.CustomizationFormText = "User";
            this.layoutControlGroupUser.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleLabelItemAccount,
            this.simpleLabelItemDescription,
            this.simpleLabelItemEmail});
            this.layoutControlGroupUser.Location = new System.Drawing.Point(0, 51);
            this.layoutControlGroupUser.Name = "layoutControlGroupUser";
            this.layoutControlGroupUser.Size = new System.Drawing.Size(871, 94);
            this.layoutControlGroupUser.Text = "User";
            // 
            // simpleLabelItemAccount
            // 
            this.simpleLabelItemAccount.AllowHotTrack = false;
            this.simpleLabelItemAccount.CustomizationFormText = "Account: ";
            this.simpleLabelItemAccount.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItemAccount.Name = "simpleLabelItemAccount";
            this.simpleLabelItemAccount.Size = new System.Drawing.Size(847, 17);
            this.simpleLabelItemAccount.Text = "Account: ";
            this.simpleLabelItemAccount.TextSize = new System.Drawing.Size(138, 13);
            // 
            // simpleLabelItemDescription
            // 
            this.simpleLabelItemDescription.AllowHotTrack = false;
            this.simpleLabelItemDescription.CustomizationFormText = "Description: ";
            this.simpleLabelItemDescription.Location = new System.Drawing.Point(0, 17);
            this.simpleLabelItemDescription.Name = "simpleLabelItemDescription";
            this.simpleLabelItemDescription.Size = new System.Drawing.Size(847, 17);
            this.simpleLabelItemDescription.Text = "Description: ";
            this.simpleLabelItemDescription.TextSize = new System.Drawing.Size(138, 13);
            // 
            // simpleLabelItemEmail
            // 
            this.simpleLabelItemEmail.AllowHotTrack = false;
            this.simpleLabelItemEmail.CustomizationFormText = "Email: ";
            this.simpleLabelItemEmail.Location = new System.Drawing.Point(0, 34);
            this.simpleLabelItemEmail.Name = "simpleLabelItemEmail";
            this.simpleLabelItemEmail.Size = new System.Drawing.Size(847, 17);
            this.simpleLabelItemEmail.Text = "Email: ";
            this.simpleLabelItemEmail.TextSize = new System.Drawing.Size(138, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = "Info";
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleLabelItem5,
            this.simpleLabelItemDatasourceAddress,
            this.simpleLabelItemIsAdmin});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 145);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(871, 407);
            this.layoutControlGroup2.Text = "Info";
            // 
            // simpleLabelItem5
            // 
            this.simpleLabelItem5.AllowHotTrack = false;
            this.simpleLabelItem5.CustomizationFormText = "Temp Password: ";
            this.simpleLabelItem5.Location = new System.Drawing.Point(0, 34);
            this.simpleLabelItem5.Name = "simpleLabelItem5";
            this.simpleLabelItem5.Size = new System.Drawing.Size(847, 330);
            this.simpleLabelItem5.Text = "Temp Password: ";
            this.simpleLabelItem5.TextSize = new System.Drawing.Size(138, 13);
            this.simpleLabelItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // simpleLabelItemDatasourceAddress
            // 
            this.simpleLabelItemDatasourceAddress.AllowHotTrack = false;
            this.simpleLabelItemDatasourceAddress.CustomizationFormText = "Datasource Address:";
            this.simpleLabelItemDatasourceAddress.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItemDatasourceAddress.Name = "simpleLabelItemDatasourceAddress";
            this.simpleLabelItemDatasourceAddress.Size = new System.Drawing.Size(847, 17);
            this.simpleLabelItemDatasourceAddress.Text = "Datasource Address:";
            this.simpleLabelItemDatasourceAddress.TextSize = new System.Drawing.Size(138, 13);
            // 
            // simpleLabelItemIsAdmin
            // 
            this.simpleLabelItemIsAdmin.AllowHotTrack = false;
            this.simpleLabelItemIsAdmin.CustomizationFormText = "Is Admin:";
            this.simpleLabelItemIsAdmin.Location = new System.Drawing.Point(0, 17);
            this.simpleLabelItemIsAdmin.Name = "simpleLabelItemIsAdmin";
            this.simpleLabelItemIsAdmin.Size = new System.Drawing.Size(847, 17);
            this.simpleLabelItemIsAdmin.Text = "Is Admin:";
            this.simpleLabelItemIsAdmin.TextSize = new System.Drawing.Size(138, 13);
            // 
            // layoutControlItemDataSources
            // 
            this.layoutControlItemDataSources.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutControlItemDataSources.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemDataSources.Control = this.lookUpEditDataSources;
            this.layoutControlItemDataSources.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemDataSources.CustomizationFormText = "Datasource";
            this.layoutControlItemDataSources.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItemDataSources.ImageOptions.Image")));
            this.layoutControlItemDataSources.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDataSources.Name = "layoutControlItemDataSources";
            this.layoutControlItemDataSources.Size = new System.Drawing.Size(898, 49);
            this.layoutControlItemDataSources.Text = "Datasource";
            this.layoutControlItemDataSources.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemDataSources.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemDataSources.TextSize = new System.Drawing.Size(96, 16);
            this.layoutControlItemDataSources.TextToControlDistance = 5;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(898, 49);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(105, 36);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.LogInAs;
            this.layoutControlItem1.Location = new System.Drawing.Point(898, 25);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(105, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.CustomizationFormText = "emptySpaceItem7";
            this.emptySpaceItem7.Location = new System.Drawing.Point(898, 0);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(0, 25);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(10, 25);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(105, 25);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DatasourceSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "DatasourceSelector";
            this.Size = new System.Drawing.Size(1003, 85);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogInAs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDataSources.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPWStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemLoggedIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemLogInType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemPWExplorerVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemDatasourceAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemIsAdmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
