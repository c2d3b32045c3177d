/*
 * Test-read dialog. Each time it is shown or the reread button is clicked, ReadHisData resets the
 * HIS connection from the saved settings and builds the SQL with DbOprt.GetSqlCmdTxt. It then
 * picks the data adapter for the connection type, fills a DataTable and binds it to the grid. The
 * label shows the row count and the SQL, or the error message.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// 测试读取：用已保存的HIS连接和脚本读取HIS数据并显示
    /// </summary>
    public partial class frmDbTest : Form
    {
        public frmDbTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示测试读取窗口
        /// </summary>
        public static void ShowDbTest()
        {
            // The using block disposes the form after the modal dialog closes, including when
            // ShowDialog throws.
            using (frmDbTest frm = new frmDbTest())
            {
                try
                {
                    frm.ShowDialog(GFun.MainForm);
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
            }
        }

        /// <summary>
        /// 读取HIS数据(床位脚本，即全部映射字段)
        /// </summary>
        private void ReadHisData()
        {
            try
            {
                GSysPara.THisConn info = GSysPara.SysPara.HisConn;
                TConnType type = (TConnType)info.DataSource;
                // Called before the switch below reads DbOprt's connection field for this type.
                DbOprt.ResetHisConn(type, info.ConnStr);
                string sSql = DbOprt.GetSqlCmdTxt(true, type);

                DbDataAdapter adp = null;
                // A type outside these four cases leaves adp null. using accepts null, but Fill
                // then throws, and the catch shows that error on the label.
                switch (type)
                {
                    case TConnType.ODBC:
                        adp = new OdbcDataAdapter(sSql, DbOprt.FOdbcConn);
                        break;
                    case TConnType.SQL_SERVER:
                        adp = new SqlDataAdapter(sSql, DbOprt.FSqlConn);
                        break;
                    case TConnType.ORACLE:
                        adp = new OracleDataAdapter(sSql, DbOprt.FOrclConn);
                        break;
                    case TConnType.OLE:
                        adp = new OleDbDataAdapter(sSql, DbOprt.FOleConn);
                        break;
                }

                using (adp)
                {
                    DataTable dt = new DataTable();
                    // Fill opens a closed connection itself and closes it again afterwards.
                    adp.Fill(dt);
                    dgvData.DataSource = dt;
                    lblInfo.Text = "读取成功，共 " + dt.Rows.Count + " 条记录：" + sSql;
                }
            }
            catch (Exception E)
            {
                lblInfo.Text = "读取失败：" + E.Message;
                Excp.WriterExcp(E);
            }
        }

        private void frmDbTest_Shown(object sender, EventArgs e)
        {
            // Reading in Shown rather than the constructor lets the window appear before the query
            // runs.
            ReadHisData();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            ReadHisData();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
