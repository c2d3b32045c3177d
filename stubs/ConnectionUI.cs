// Stand-in for Microsoft.Data.ConnectionUI (Visual Studio's data connection dialog, Windows only).
// A small dialog: the data sources the caller added, the providers of the chosen source and a
// connection-string box. DataSource/DataProvider carry the members HIS and sync settings use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    public class DataProvider
    {
        public static readonly DataProvider SqlDataProvider = new DataProvider("SqlClient", "SQL Server 数据提供程序");
        public static readonly DataProvider OracleDataProvider = new DataProvider("OracleClient", "Oracle 数据提供程序");
        public static readonly DataProvider OdbcDataProvider = new DataProvider("ODBC", "ODBC 数据提供程序");
        public static readonly DataProvider OleDBDataProvider = new DataProvider("OLE DB", "OLE DB 数据提供程序");

        private DataProvider(string shortName, string displayName)
        {
            ShortDisplayName = shortName;
            DisplayName = displayName;
        }

        public string ShortDisplayName { get; private set; }
        public string DisplayName { get; private set; }
        public override string ToString() { return DisplayName; }
    }

    public class DataSource
    {
        public static readonly DataSource SqlDataSource = new DataSource("Microsoft SQL Server", DataProvider.SqlDataProvider, DataProvider.OleDBDataProvider);
        public static readonly DataSource OracleDataSource = new DataSource("Oracle 数据库", DataProvider.OracleDataProvider, DataProvider.OleDBDataProvider);
        public static readonly DataSource OdbcDataSource = new DataSource("ODBC 数据源", DataProvider.OdbcDataProvider);

        private DataSource(string displayName, params DataProvider[] providers)
        {
            DisplayName = displayName;
            Providers = new List<DataProvider>(providers).AsReadOnly();
        }

        public string DisplayName { get; private set; }
        public ICollection<DataProvider> Providers { get; private set; }
        public override string ToString() { return DisplayName; }
    }

    public class DataConnectionDialog : Form
    {
        private readonly ComboBox cmbSource = new ComboBox();
        private readonly ComboBox cmbProvider = new ComboBox();
        private readonly TextBox tbConnStr = new TextBox();
        private readonly List<DataSource> dataSources = new List<DataSource>();

        public DataConnectionDialog()
        {
            Text = "数据源设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(460, 200);
            cmbSource.DropDownStyle = cmbProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            tbConnStr.Multiline = true;
            AddRow("数据源", cmbSource, 12, 24);
            AddRow("数据提供程序", cmbProvider, 44, 24);
            AddRow("连接字符串", tbConnStr, 76, 70);
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(280, 160) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(365, 160) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            cmbSource.SelectedIndexChanged += delegate
            {
                cmbProvider.Items.Clear();
                if (SelectedDataSource != null)
                    foreach (DataProvider p in SelectedDataSource.Providers) cmbProvider.Items.Add(p);
                if (cmbProvider.Items.Count > 0) cmbProvider.SelectedIndex = 0;
            };
        }

        private void AddRow(string caption, Control ctrl, int top, int height)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 4), AutoSize = true });
            ctrl.SetBounds(110, top, 335, height);
            Controls.Add(ctrl);
        }

        public ICollection<DataSource> DataSources
        {
            get { return dataSources; }
        }

        public DataSource SelectedDataSource
        {
            get { return cmbSource.SelectedItem as DataSource; }
            set
            {
                FillSources();
                if (value != null && !cmbSource.Items.Contains(value)) cmbSource.Items.Add(value);
                cmbSource.SelectedItem = value;
            }
        }

        public DataProvider SelectedDataProvider
        {
            get { return cmbProvider.SelectedItem as DataProvider; }
            set { cmbProvider.SelectedItem = value; }
        }

        /// <summary>
        /// The connection string is free text here and is returned trimmed. The library dialog
        /// builds it from provider-specific connection fields.
        /// </summary>
        public string ConnectionString
        {
            get { return tbConnStr.Text.Trim(); }
            set { tbConnStr.Text = value; }
        }

        private void FillSources()
        {
            foreach (DataSource s in dataSources)
                if (!cmbSource.Items.Contains(s)) cmbSource.Items.Add(s);
        }

        protected override void OnLoad(EventArgs e)
        {
            FillSources();
            if (SelectedDataSource == null && cmbSource.Items.Count > 0) cmbSource.SelectedIndex = 0;
            base.OnLoad(e);
        }

        public static DialogResult Show(DataConnectionDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }
}
