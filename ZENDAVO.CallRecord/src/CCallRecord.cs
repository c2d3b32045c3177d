/*
 * Shows call records from the TalkLog table of a SQL Server Compact database in an owner-drawn
 * grid, with search dialogs, recording playback, clearing and export to an Excel workbook. The
 * constructor first copies bed and room names from the EtnBed and EtnRoom mapping tables into
 * TalkLog, then loads today's calls. Each search handler builds a query from SelText plus a WHERE
 * or ORDER BY clause and binds the grid to a fresh DataTable. The grid's CellPainting handler
 * passes every cell through four painters, each of which takes over one column. The playback
 * button and the click handler both build the recording path from the row's StartTime through
 * GetRecFileName. Export writes the bound DataTable through Excel interop on a BackgroundWorker,
 * using the path stored in FElsName, then quits and ends the Excel process and releases the COM
 * objects; most methods catch their own exceptions and pass them to Excp.WriterExcp.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Data.SqlServerCe;
using RibbonStyle;

namespace ZENDAVO.CallRecord
{
    public partial class CCallRecord : UserControl
    {
        /// <summary>
        /// Every query appends its WHERE or ORDER BY clause straight onto this text, so the
        /// trailing space must stay.
        /// </summary>
        private string SelText = "select CallFlag, EtnType,EtnCode,BedNo,RoomName,StartTime,PickupTime,StopTime,ClearTime from TalkLog ";

        /// <summary>
        /// Path chosen in the export save dialog. BakWork_Excel_DoWork reads it on the worker
        /// thread. It starts empty and each export overwrites it.
        /// </summary>
        private string FElsName = string.Empty;

        /// <summary>
        /// The designer controls are built before IniPlayList runs. IniPlayList needs dgvRecording
        /// and pnlCaption to exist, so it cannot come before InitializeComponent.
        /// </summary>
        public CCallRecord()
        {
            InitializeComponent();

            GFun.SetRedrawStyle(this);

            pnlLeft.BorderStyle = BorderStyle.None;

            // A failure in the mapping updates or in today's query goes to Excp.WriterExcp, so the
            // control is still created, but its grid may be empty or unbound.
            try
            {
                // DrawText paints ShowText, not the panel's Text property, so this is the text
                // seen in the caption.
                this.pnlCaption.ShowText = "呼叫列表";
                // Because the load runs in the constructor, every new instance of this control
                // runs the bed and room mapping updates again, then queries today's calls.
                IniPlayList();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 左侧面板背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLeft_Paint(object sender, PaintEventArgs e)
        {
            // The left panel is painted in layers, and later layers cover earlier ones. The order
            // is a flat skin colour, a white fade at the top, a divider, a mirrored fade at the
            // bottom, a second divider and the outline.
            try
            {
                // These settings apply only to the Graphics object of this paint event, so they do
                // not leak into other painting.
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // Width and height are reduced by 1 so the outline drawn with DrawRectangle stays
                // inside the panel.
                Rectangle rect = new Rectangle(0, 0, pnlLeft.Width - 1, pnlLeft.Height - 1);
                using (SolidBrush brush = new SolidBrush(ZENDAVO.DrameTia.GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }

                // The top and bottom bands each take 3/7 of the height. For example, at a height
                // of 394 each band is 168 pixels tall.
                Rectangle rectSeg = new Rectangle(0, 0, rect.Width, rect.Height * 3 / 7);
                // Alpha 220 at the band's top edge fades to alpha 0 at its lower edge. This
                // lightens the top of the panel and lets the skin colour show through towards the
                // middle.
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rectSeg, Color.FromArgb(220, Color.White),
                  Color.FromArgb(0, Color.White), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, rectSeg);
                }

                // The divider uses the skin's side colour, so it reads as a seam between the fade
                // and the plain middle strip.
                using (Pen pen = new Pen(ZENDAVO.DrameTia.GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.DrawLine(pen, new Point(0, rect.Height * 3 / 7), new Point(rect.Width, rect.Height * 3 / 7));
                }

                // The bottom band starts at Height - Height*3/7, so its lower edge lands exactly
                // on the rectangle's bottom despite integer division. For a height of 394 the band
                // runs from y = 226 to y = 394.
                rectSeg = new Rectangle(0, rect.Height - rect.Height * 3 / 7, rect.Width, rect.Height * 3 / 7);
                // The colours are the reverse of the top band: transparent at the band's top,
                // alpha 220 at the panel's bottom edge.
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rectSeg, Color.FromArgb(0, Color.White),
                  Color.FromArgb(220, Color.White), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, rectSeg);
                }

                using (Pen pen = new Pen(ZENDAVO.DrameTia.GSkin.Skin.CntrSideBak))
                {
                    // The second divider lies on the top edge of the bottom band, so the plain
                    // middle strip is framed on both sides.
                    e.Graphics.DrawLine(pen, new Point(0, rect.Height - rect.Height * 3 / 7), new Point(rect.Width, rect.Height - rect.Height * 3 / 7));
                }

                // The outline is drawn last, so neither gradient nor divider covers it.
                using (Pen pen = new Pen(ZENDAVO.DrameTia.GSkin.Skin.OutLine))
                {
                    e.Graphics.DrawRectangle(pen, rect);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 查询指定类型的Panel集合是否存在
        /// </summary>
        /// <param name="CtrlType"></param>
        /// <returns></returns>
        private bool IsChildExist(Type CtrlType)
        {
            // The result stays false for an empty pnlClient, and also when the loop throws.
            bool res = false;

            try
            {
                foreach (Control ctrl in pnlClient.Controls)
                {
                    // The test compares exact runtime types, so a control whose class derives from
                    // CtrlType does not count as a match.
                    if (ctrl.GetType() == CtrlType)
                    {
                        res = true;

                        break;
                    }
                }
            }

            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

            return res;
        }

        /// <summary>
        /// Disposes every control hosted in pnlClient, which also takes each one out of the panel.
        /// On an empty panel the loop does not run.
        /// </summary>
        private void ClearChild()
        {
            try
            {
                int cnt = this.pnlClient.Controls.Count;
                // Disposing a child removes it from the collection, so the loop runs backwards to
                // keep the remaining indexes valid.
                for (int i = cnt - 1; i >= 0; i--)
                {
                    pnlClient.Controls[i].Dispose();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // GetOpenForm looks the main form up by the name "frmMain". When it returns null
                // nothing happens and this control stays in place.
                object objFrmMain = GFun.GetOpenForm("frmMain");
                if (objFrmMain != null)
                {
                    // Only a public instance method named ShowBedList matches. It is called with a
                    // single true argument, so its parameter must accept a bool. Otherwise Invoke
                    // throws, the catch below receives the exception and this control is not
                    // disposed.
                    MethodInfo method = objFrmMain.GetType().GetMethod("ShowBedList", BindingFlags.Instance | BindingFlags.Public);
                    if (method != null)
                    {
                        // The main form is reached by reflection through its name. This control
                        // disposes itself only after ShowBedList was found and called.
                        method.Invoke(objFrmMain, new object[] { true });

                        this.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Paints the caption background in three steps: a flat skin colour, then a white fade over
        /// the whole height, then the outline.
        /// </summary>
        private void DrawBackground(Graphics g)
        {
            try
            {
                Rectangle rect = new Rectangle(0, 0, this.pnlCaption.Width - 1, this.pnlCaption.Height - 1);
                using (SolidBrush brush = new SolidBrush(ZENDAVO.DrameTia.GSkin.Skin.CntrSideBak))
                {
                    // The flat fill goes first, so the fade's transparent end shows the skin
                    // colour rather than whatever lay beneath.
                    g.FillRectangle(brush, rect);
                }

                int H = rect.Height;

                // The gradient covers the whole caption height, fading from near white at the top
                // to transparent.
                Rectangle rect1 = new Rectangle(0, 0, rect.Width, H);
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect1, Color.FromArgb(220, Color.White),
                  Color.FromArgb(0, Color.White), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect1);
                }

                rect = new Rectangle(0, 0, this.pnlCaption.Width - 1, this.pnlCaption.Height - 2);
                using (Pen pen = new Pen(ZENDAVO.DrameTia.GSkin.Skin.OutLine))
                {
                    g.DrawRectangle(pen, rect1);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Centres ShowText in the caption using the caption's font. The text is always black,
        /// whatever the skin colours are.
        /// </summary>
        private void DrawText(Graphics g)
        {
            try
            {
                Rectangle rect = new Rectangle(0, 0, (this.pnlCaption.Width - 1), (this.pnlCaption.Height - 1));
                // The text is moved 4 pixels down from the caption centre.
                rect.Y += 4;
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Alignment = StringAlignment.Center;
                        g.DrawString(this.pnlCaption.ShowText, this.pnlCaption.Font, brush, rect, sf);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The background must be painted before the text, or the fills would cover the caption
        /// text.
        /// </summary>
        private void pnlCaption_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                DrawBackground(e.Graphics);
                DrawText(e.Graphics);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 画网格背景
        /// </summary>
        /// <param name="e"></param>
        /// <param name="rect"></param>
        private void DrawGridBack(DataGridViewCellPaintingEventArgs e, Rectangle rect)
        {
            try
            {
                // The colour comes from the cell's own style, so owner-drawn cells keep the same
                // selected and unselected look as default-painted ones.
                Color colorBak;
                // State is a set of flags. Masking with Selected tests that one flag, whatever
                // other flags are set.
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    colorBak = e.CellStyle.SelectionBackColor;
                }
                else
                {
                    colorBak = e.CellStyle.BackColor;
                }

                using (SolidBrush brush = new SolidBrush(colorBak))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void DrawGirdFrame(DataGridView dataGirdView, DataGridViewCellPaintingEventArgs e, Rectangle rect)
        {
            try
            {
                // The frame uses the grid's GridColor, so owner-drawn cells match the lines around
                // default-painted cells.
                using (Brush brush = new SolidBrush(dataGirdView.GridColor))
                {
                    using (Pen pen = new Pen(brush))
                    {
                        e.Graphics.DrawRectangle(pen, rect);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// This is the shared first step for every owner-drawn cell. It fills the cell and then
        /// frames it, using the same shifted rectangle for both.
        /// </summary>
        private void DrawGridBackAndFrame(DataGridView dataGirdView, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // The rectangle is moved up and left by one pixel so its frame lies on the grid
                // lines shared with the neighbouring cells.
                Rectangle rect = new Rectangle(e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
                DrawGridBack(e, rect);
                DrawGirdFrame(dataGirdView, e, rect);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 画行头
        /// </summary>
        /// <param name="e"></param>
        private void DrawRowHerder(DataGridView dataGirdView, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // ColumnIndex -1 is the row header column; RowIndex -1 is the column header row,
                // which is left to default painting.
                if (e.ColumnIndex == -1 && e.RowIndex >= 0)
                {
                    DrawGridBackAndFrame(dataGirdView, e);

                    Color fontColor;
                    // The text colour follows the selection state, in the same way as the
                    // background chosen in DrawGridBack.
                    if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                    {
                        fontColor = e.CellStyle.SelectionForeColor;
                    }
                    else
                    {
                        fontColor = e.CellStyle.ForeColor;
                    }

                    using (SolidBrush brush = new SolidBrush(fontColor))
                    {
                        // Row headers show 1-based row numbers.
                        string s = String.Format("{0}", e.RowIndex + 1);
                        using (StringFormat sf = new StringFormat())
                        {
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Alignment = StringAlignment.Center;
                            Rectangle rect = e.CellBounds;
                            rect.X += 5;
                            rect.Y += 5;
                            rect.Width -= 10;
                            rect.Height -= 10;

                            // The number is centred both ways within the full CellBounds.
                            e.Graphics.DrawString(s, e.CellStyle.Font, brush, e.CellBounds, sf);
                        }
                    }

                    // Handled tells the grid not to paint this cell itself. Without it, default
                    // painting would draw over the custom fill and number.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void DrawEtnType(DataGridView dataGirdView, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // The column is looked up by name on every painted cell. If the grid has no
                // EtnType column, reading Index throws and the catch takes it, so this painter
                // draws nothing.
                if (dataGirdView.Columns["EtnType"].Index == e.ColumnIndex && e.RowIndex >= 0)
                {

                    // The background and frame are drawn before the text, because Handled below
                    // stops the grid from painting any part of the cell.
                    DrawGridBackAndFrame(dataGirdView, e);

                    Color fontColor;
                    if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                    {
                        fontColor = e.CellStyle.SelectionForeColor;
                    }
                    else
                    {
                        fontColor = e.CellStyle.ForeColor;
                    }

                    using (SolidBrush brush = new SolidBrush(fontColor))
                    {
                        string s = "普通分机";

                        // Only codes 0 and 1 have names here; any other code shows the default
                        // "普通分机".
                        switch (Convert.ToByte(e.Value))
                        {
                            case 0:
                                s = "普通分机";
                                break;
                            case 1:
                                s = "卫生间分机";
                                break;
                        }

                        using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
                        {
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Alignment = StringAlignment.Center;
                            Rectangle rect = e.CellBounds;
                            rect.X += 5;
                            rect.Y += 5;
                            rect.Width -= 10;
                            rect.Height -= 10;

                            e.Graphics.DrawString(s, e.CellStyle.Font, brush, e.CellBounds, sf);
                        }
                    }

                    // Setting Handled here means the raw number stored in the cell is never shown;
                    // only the name is.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void DrawTalkLen(DataGridView dataGirdView, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // TalkLen is not among the SelText fields. Its text is always worked out here from
                // the row's StopTime and PickupTime cells, never read from e.Value.
                if (dataGirdView.Columns["TalkLen"].Index == e.ColumnIndex && e.RowIndex >= 0)
                {
                    DrawGridBackAndFrame(dataGirdView, e);

                    Color fontColor;
                    if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                    {
                        fontColor = e.CellStyle.SelectionForeColor;
                    }
                    else
                    {
                        fontColor = e.CellStyle.ForeColor;
                    }

                    using (SolidBrush brush = new SolidBrush(fontColor))
                    {

                        // Both times are read from the same row as the cell being painted. A bound
                        // DataTable gives DBNull, not null, for an empty field.
                        object objStop = dataGirdView.Rows[e.RowIndex].Cells["StopTime"].Value;
                        object objPickup = dataGirdView.Rows[e.RowIndex].Cells["PickupTime"].Value;

                        // An unanswered or unfinished call has no duration. The cell is still
                        // marked handled, so it stays blank.
                        if (objStop.GetType() != typeof(System.DBNull)
                                && objPickup.GetType() != typeof(System.DBNull))
                        {
                            // The TimeSpan's text (such as "00:02:15") is parsed back as a time of
                            // day so it can be formatted; 00:02:15 shows as "02:15".
                            string talkLen = Convert.ToString((Convert.ToDateTime(objStop) - Convert.ToDateTime(objPickup)));

                            // For example, a pickup at 10:03:15 and a stop at 10:05:30 give the
                            // span text "00:02:15", which parses to 00:02:15 on the current date.
                            DateTime dt = Convert.ToDateTime(talkLen);

                            using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
                            {
                                sf.LineAlignment = StringAlignment.Center;
                                sf.Alignment = StringAlignment.Center;
                                Rectangle rect = e.CellBounds;
                                rect.X += 5;
                                rect.Y += 5;
                                rect.Width -= 10;
                                rect.Height -= 10;

                                // Only minutes and seconds are shown; the hour part of the parsed
                                // value is not printed.
                                string s = dt.ToString("mm:ss");

                                e.Graphics.DrawString(s, e.CellStyle.Font, brush, e.CellBounds, sf);
                            }
                        }
                    }

                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Returning without setting Handled lets the grid draw its own "回放" button. That happens
        /// only when the call has ended, its recording file exists and the main form allows
        /// playback. Every other row gets a plain cell, so no button shows.
        /// </summary>
        private void DrawButton(DataGridView dataGirdView, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // The button column is recognised by its name, RcrdCallBack, the same name the
                // click handler checks.
                if (dataGirdView.Columns["RcrdCallBack"].Index == e.ColumnIndex && e.RowIndex >= 0)
                {
                    object objStop = dataGirdView.Rows[e.RowIndex].Cells["StopTime"].Value;
                    // A call without a StopTime has not ended, so no recording can exist for it
                    // and the plain cell is drawn.
                    if (objStop.GetType() != typeof(System.DBNull))
                    {
                        // StartTime is read only after StopTime passes the check. Its exact value,
                        // down to milliseconds, decides which file is looked for.
                        DateTime dtStart = Convert.ToDateTime(dataGirdView.Rows[e.RowIndex].Cells["StartTime"].Value);

                        string fileName = GetRecFileName(dtStart);

                        // These checks run each time a visible button cell is painted. Every
                        // repaint therefore tests the disk and asks the main form by reflection.
                        if (File.Exists(fileName) && CanPlayRecord())
                        {
                            return;
                        }
                    }

                    // The button is hidden by painting just the background and frame and then
                    // marking the cell handled.
                    DrawGridBackAndFrame(dataGirdView, e);

                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Every cell of every row passes through all four painters, so one repaint does four
        /// column lookups by name for each cell.
        /// </summary>
        private void dgvRecording_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Each painter checks its own column and sets Handled only for that one, so each cell
            // is painted by at most one of them. Row headers have ColumnIndex -1 and only match
            // the first.
            DrawRowHerder(sender as DataGridView, e);
            DrawEtnType(sender as DataGridView, e);
            DrawTalkLen(sender as DataGridView, e);
            DrawButton(sender as DataGridView, e);
        }

        /// <summary>
        /// 更新分机对应的房间名称
        /// </summary>
        /// <param name="EtnCode">分机号</param>
        /// <param name="RoomName">房间名称</param>            
        private void UpdateRoomName(short EtnCode, string RoomName)
        {
            try
            {
                // Every TalkLog row of type 1 or 2 with this extension code gets the mapped room
                // name and an empty BedNo. Rows of other types keep their values.
                string cmdStr = @"UPDATE TalkLog SET RoomName=@RoomName,BedNo=@BedNo where EtnCode=@EtnCode and EtnType in (1,2)";

                // The command uses the shared connection DbOprt.Conn. Only the command is disposed
                // here; the connection stays with DbOprt.
                using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@RoomName", RoomName);
                    cmd.Parameters.AddWithValue("@BedNo", string.Empty);

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 获取分机与房间名称之间的对应关系，并修改呼叫明细中对应的房间名称
        /// </summary>
        private void GetEveryRoomName()
        {
            try
            {
                // Rows come in EtnCode order. If one code appears in several EtnRoom rows, each
                // update overwrites the one before, so the last row read wins.
                string cmdStr = @"select EtnCode,RoomName from EtnRoom Order by EtnCode";

                using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, DbOprt.Conn))
                {
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        short EtnCode;
                        string RoomName;

                        while (dr.Read())
                        {
                            EtnCode = Convert.ToInt16(dr["EtnCode"]);
                            RoomName = Convert.ToString(dr["RoomName"]);

                            // One UPDATE runs for each mapping row while the reader is still open
                            // on the same connection.
                            UpdateRoomName(EtnCode, RoomName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 更新床位对应的房间名称
        /// </summary>
        /// <param name="EtnCode"></param>
        /// <param name="RoomName"></param>
        private void UpdateBedNo(short EtnCode, string BedNo, string RoomName)
        {
            try
            {
                // The enum value is written into the SQL as its number, so the enum's numeric
                // values must match the EtnType values stored in TalkLog.
                string TEtnType = Convert.ToInt16(DbOprt.TRecordType.CommEtn).ToString();

                // Only bedside rows of type CommEtn with this extension code get the bed number
                // and room name. Type 1 and 2 rows are left for UpdateRoomName.
                string cmdStr = @"UPDATE TalkLog SET RoomName=@RoomName,BedNo=@BedNo where EtnCode=@EtnCode and EtnType=" + TEtnType;

                using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    cmd.Parameters.AddWithValue("@RoomName", RoomName);

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 获取床位与房间名称之间的对应关系
        /// </summary>
        private void GetEveryBedNo()
        {
            try
            {
                // As with rooms, repeated EtnCode entries overwrite one another in EtnCode order,
                // and the last row read decides the stored bed and room.
                string cmdStr = @"select EtnCode,BedNo,RoomName from EtnBed Order by EtnCode";

                using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, DbOprt.Conn))
                {
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        short EtnCode;
                        string RoomName;
                        string BedNo;

                        while (dr.Read())
                        {
                            EtnCode = Convert.ToInt16(dr["EtnCode"]);
                            BedNo = Convert.ToString(dr["BedNo"]);
                            RoomName = Convert.ToString(dr["RoomName"]);

                            // Each mapping row leads to one UPDATE, so the load time grows with
                            // the size of EtnBed as well as TalkLog.
                            UpdateBedNo(EtnCode, BedNo, RoomName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 播放清单
        /// </summary>
        private void IniPlayList()
        {
            try
            {
                // Bed mappings are written first, for bedside calls only. The room mapping then
                // overwrites calls of types 1 and 2 and clears their BedNo, so the two updates
                // touch separate rows.
                GetEveryBedNo();

                GetEveryRoomName();

                // datediff by day equal to 0 keeps only calls that started today.
                string cmdStr = SelText + "where datediff(day,StartTime,getdate())=0 order by StartTime";

                // The query uses the same shared connection as the updates just run.
                using (SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(cmdStr, DbOprt.Conn))
                {
                    // The grid keeps this table as its DataSource after the using block ends.
                    // Export later reads the same object back from dgvRecording.DataSource.
                    using (DataTable dataTable = new DataTable())
                    {
                        dataAdapter.Fill(dataTable);
                        this.dgvRecording.DataSource = dataTable;
                        // On an empty result the CurrentCell step is skipped, because Rows[-1]
                        // would throw.
                        if (this.dgvRecording.RowCount > 0)
                        {
                            // Rows are ordered by StartTime, so making the last row current
                            // scrolls the grid to the newest call.
                            this.dgvRecording.CurrentCell = this.dgvRecording.Rows[this.dgvRecording.RowCount - 1].Cells[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnToilet_Click(object sender, EventArgs e)
        {
            // The dialog is opened in Room mode. Its BedOrRoomName value is compared with
            // TalkLog.RoomName, the field filled from EtnRoom when the control loads.
            using (frmSelTime frmSelTime = new frmSelTime(frmSelTime.TShowType.Room))
            {
                try
                {
                    if (frmSelTime.ShowDialog() == DialogResult.OK)
                    {
                        bool isSearchBySpecifyFlag = frmSelTime.SpecifyTimeSpan; //是否要指定时间段

                        // An empty room name runs no query and leaves the grid as it was.
                        if (frmSelTime.BedOrRoomName != string.Empty)
                        {
                            string cmdStr = string.Empty;

                            // The numeric Toilet value is joined into the SQL text. The user's
                            // room name and times go in only as parameters.
                            string ToiletType = Convert.ToInt16(DbOprt.TRecordType.Toilet).ToString();

                            if (isSearchBySpecifyFlag)
                            {
                                // Both time bounds are inclusive, so a call starting exactly at
                                // EndTime is still listed.
                                cmdStr = SelText + "where StartTime>=@BeginTime and StartTime<=@EndTime and EtnType=" + ToiletType +
                                                       " and RoomName=@RoomName order by StartTime";
                            }
                            else
                            {
                                cmdStr = SelText + "where EtnType=" + ToiletType + " and RoomName=@RoomName order by StartTime";
                            }

                            using (SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(cmdStr, DbOprt.Conn))
                            {
                                // Time parameters are added only when the text holds the time
                                // clauses, so the parameters always match the placeholders in the
                                // query.
                                if (isSearchBySpecifyFlag)
                                {
                                    dataAdapter.SelectCommand.Parameters.AddWithValue("@BeginTime", frmSelTime.BeginTime);
                                    dataAdapter.SelectCommand.Parameters.AddWithValue("@EndTime", frmSelTime.EndTime);
                                }

                                dataAdapter.SelectCommand.Parameters.AddWithValue("@RoomName", frmSelTime.BedOrRoomName);

                                using (DataTable dataTable = new DataTable())
                                {
                                    dataAdapter.Fill(dataTable);
                                    // The new table replaces the previous DataSource, and the row
                                    // numbers in the header start again at 1.
                                    this.dgvRecording.DataSource = dataTable;

                                    if (this.dgvRecording.RowCount > 0)
                                    {
                                        this.dgvRecording.CurrentCell = this.dgvRecording.Rows[this.dgvRecording.RowCount - 1].Cells[0];
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This tip shows when the dialog is closed without OK. An OK with an empty
                        // name returns without any message.
                        frmTips.ShowTip(false, "未指定房间");
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        private void btnBed_Click(object sender, EventArgs e)
        {
            // The bed search follows the same steps as the toilet search, but filters bedside
            // calls of type CommEtn on BedNo, the field filled from EtnBed when the control loads.
            using (frmSelTime frmSelTime = new ZENDAVO.CallRecord.frmSelTime(frmSelTime.TShowType.Bed))
            {
                try
                {
                    if (frmSelTime.ShowDialog() == DialogResult.OK)
                    {
                        bool isSearchBySpecifyFlag = frmSelTime.SpecifyTimeSpan; //是否要指定时间段

                        // An empty bed number runs no query and shows a tip instead.
                        if (frmSelTime.BedOrRoomName != string.Empty)
                        {
                            string BedType = Convert.ToInt16(DbOprt.TRecordType.CommEtn).ToString();

                            string cmdStr = string.Empty;
                            if (isSearchBySpecifyFlag)
                            {
                                cmdStr = SelText + "where StartTime>=@BeginTime and StartTime<=@EndTime and EtnType=" + BedType +
                                                       " and BedNo=@BedNo order by StartTime";
                            }
                            else
                            {
                                cmdStr = SelText + "where EtnType=" + BedType + " and BedNo=@BedNo order by StartTime";
                            }

                            using (SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(cmdStr, DbOprt.Conn))
                            {
                                if (isSearchBySpecifyFlag)
                                {
                                    dataAdapter.SelectCommand.Parameters.AddWithValue("@BeginTime", frmSelTime.BeginTime);
                                    dataAdapter.SelectCommand.Parameters.AddWithValue("@EndTime", frmSelTime.EndTime);
                                }

                                dataAdapter.SelectCommand.Parameters.AddWithValue("@BedNo", frmSelTime.BedOrRoomName);

                                using (DataTable dataTable = new DataTable())
                                {
                                    dataAdapter.Fill(dataTable);
                                    this.dgvRecording.DataSource = dataTable;

                                    if (this.dgvRecording.RowCount > 0)
                                    {
                                        this.dgvRecording.CurrentCell = this.dgvRecording.Rows[this.dgvRecording.RowCount - 1].Cells[0];
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This tip shows only when the dialog returned OK with an empty bed
                            // number. Cancelling the dialog shows nothing.
                            frmTips.ShowTip(false, "未指定床位");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        private void tsmiAllCall_Click(object sender, EventArgs e)
        {
            // Show type No means the dialog asks only for an optional time span, and this query
            // filters on neither type nor name.
            using (frmSelTime frmSelTime = new frmSelTime(frmSelTime.TShowType.No))
            {
                try
                {
                    if (frmSelTime.ShowDialog() == DialogResult.OK)
                    {
                        bool isSearchBySpecifyFlag = frmSelTime.SpecifyTimeSpan; //是否要指定时间段

                        string cmdStr = string.Empty;
                        if (isSearchBySpecifyFlag)
                        {
                            // With a span, calls of every type starting within the inclusive range
                            // are listed in start order.
                            cmdStr = SelText + "where StartTime>=@BeginTime and StartTime<=@EndTime order by StartTime";
                        }
                        else
                        {
                            // Without a time span, every stored call is loaded.
                            cmdStr = SelText + "order by StartTime";
                        }

                        using (SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(cmdStr, DbOprt.Conn))
                        {
                            if (isSearchBySpecifyFlag)
                            {
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@BeginTime", frmSelTime.BeginTime);
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@EndTime", frmSelTime.EndTime);
                            }

                            using (DataTable dataTable = new DataTable())
                            {
                                dataAdapter.Fill(dataTable);
                                this.dgvRecording.DataSource = dataTable;

                                if (this.dgvRecording.RowCount > 0)
                                {
                                    this.dgvRecording.CurrentCell = this.dgvRecording.Rows[this.dgvRecording.RowCount - 1].Cells[0];
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        /// <summary>
        /// Lists every bedside call, with an optional time span, whatever its bed or room.
        /// </summary>
        private void tsmiAllBed_Click(object sender, EventArgs e)
        {
            using (frmSelTime frmSelTime = new frmSelTime(frmSelTime.TShowType.No))
            {
                try
                {
                    if (frmSelTime.ShowDialog() == DialogResult.OK)
                    {
                        bool isSearchBySpecifyFlag = frmSelTime.SpecifyTimeSpan; //是否要指定时间段

                        string cmdStr = string.Empty;

                        // CommEtn is the same value used by the bed search and by UpdateBedNo, so
                        // all three select the same kind of row.
                        string TEtnType = Convert.ToInt16(DbOprt.TRecordType.CommEtn).ToString();

                        if (isSearchBySpecifyFlag)
                        {
                            cmdStr = SelText + "where StartTime>=@BeginTime and StartTime<=@EndTime and EtnType=" + TEtnType + " order by StartTime";
                        }
                        else
                        {
                            cmdStr = SelText + "where EtnType=" + TEtnType + " order by StartTime";
                        }

                        using (SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(cmdStr, DbOprt.Conn))
                        {
                            if (isSearchBySpecifyFlag)
                            {
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@BeginTime", frmSelTime.BeginTime);
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@EndTime", frmSelTime.EndTime);
                            }

                            using (DataTable dataTable = new DataTable())
                            {
                                dataAdapter.Fill(dataTable);
                                this.dgvRecording.DataSource = dataTable;

                                if (this.dgvRecording.RowCount > 0)
                                {
                                    this.dgvRecording.CurrentCell = this.dgvRecording.Rows[this.dgvRecording.RowCount - 1].Cells[0];
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        /// <summary>
        /// Lists every toilet call, with an optional time span, whatever its room.
        /// </summary>
        private void tsmiAllToilet_Click(object sender, EventArgs e)
        {
            using (frmSelTime frmSelTime = new frmSelTime(frmSelTime.TShowType.No))
            {
                try
                {
                    if (frmSelTime.ShowDialog() == DialogResult.OK)
                    {
                        bool isSearchBySpecifyFlag = frmSelTime.SpecifyTimeSpan; //是否要指定时间段

                        string cmdStr = string.Empty;

                        string TEtnType = Convert.ToInt16(DbOprt.TRecordType.Toilet).ToString();

                        if (isSearchBySpecifyFlag)
                        {
                            cmdStr = SelText + "where StartTime>=@BeginTime and StartTime<=@EndTime and EtnType=" + TEtnType + " order by StartTime";
                        }
                        else
                        {
                            cmdStr = SelText + "where  EtnType=" + TEtnType + " order by StartTime";
                        }

                        using (SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(cmdStr, DbOprt.Conn))
                        {
                            if (isSearchBySpecifyFlag)
                            {
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@BeginTime", frmSelTime.BeginTime);
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@EndTime", frmSelTime.EndTime);
                            }

                            using (DataTable dataTable = new DataTable())
                            {
                                dataAdapter.Fill(dataTable);
                                this.dgvRecording.DataSource = dataTable;

                                if (this.dgvRecording.RowCount > 0)
                                {
                                    this.dgvRecording.CurrentCell = this.dgvRecording.Rows[this.dgvRecording.RowCount - 1].Cells[0];
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        /// <summary>
        /// 获取录音回放文件名称
        /// </summary>
        /// <param name="startTime"></param>
        /// <returns></returns>
        private static string GetRecFileName(DateTime startTime)
        {
            // The directory string is joined straight onto the name, so GetRecordingDir must
            // return a path ending in a separator for the file to sit inside that folder.
            string fileName = GFun.GetRecordingDir();

            // The recording's name is built from the call's start time down to milliseconds, in
            // the form "yyyy-MM-dd HH.mm.ss fff.mp3". Dots replace colons because colons are not
            // allowed in Windows file names. If the recorder names files any other way, playback
            // cannot find them.
            fileName = fileName + startTime.ToString("yyyy-MM-dd HH.mm.ss fff") + ".mp3";

            return fileName;
        }

        private void dgvRecording_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // This repeats DrawButton's checks: the call has ended, the file exists and
                // playback is allowed. A click therefore opens a file only where the button is
                // drawn.
                if (e.ColumnIndex == (sender as DataGridView).Columns["RcrdCallBack"].Index)
                {
                    object obj = (sender as DataGridView).Rows[e.RowIndex].Cells["StopTime"].Value;
                    // A call with no StopTime has not finished, so there is no recording to play.
                    if (obj.GetType() == typeof(System.DBNull))
                    {
                        return;
                    }

                    // The file name must match the one DrawButton used, so both derive it from
                    // StartTime through GetRecFileName.
                    DateTime dt = Convert.ToDateTime((sender as DataGridView).Rows[e.RowIndex].Cells["StartTime"].Value);

                    string fileName = GetRecFileName(dt);

                    if (File.Exists(fileName))
                    {
                        if (CanPlayRecord())
                        {
                            // Process.Start on an .mp3 path opens the file with whichever program
                            // the shell has tied to that extension, outside this application.
                            Process.Start(fileName);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 检查是否可以播放回放录音
        /// </summary>
        /// <returns></returns>
        private bool CanPlayRecord()
        {
            bool res = false;

            try
            {
                object objFrmMain = GFun.GetOpenForm("frmMain");
                if (objFrmMain != null)
                {
                    // The match needs a public instance method CanPlayRecord with no arguments. If
                    // it returns anything other than a bool the cast throws, and the catch leaves
                    // the result false.
                    MethodInfo method = objFrmMain.GetType().GetMethod("CanPlayRecord", BindingFlags.Instance | BindingFlags.Public);
                    if (method != null)
                    {
                        // When the main form or its method cannot be found, playback is treated as
                        // not allowed.
                        res = (bool)method.Invoke(objFrmMain, new object[] { });
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

            return res;
        }

        /// <summary>
        /// This key handler fires only while the caption panel has keyboard focus.
        /// </summary>
        private void pnlCaption_KeyDown(object sender, KeyEventArgs e)
        {
            // F8 on the caption shows or hides the "清除所有" button, which is hidden by default.
            if (e.KeyCode == Keys.F8)
            {
                this.btnClear.Visible = !this.btnClear.Visible;
            }
        }

        /// <summary>
        /// Removes every TalkLog-related row through DbOprt, then every file in the recording
        /// folder, then reloads the grid and shows a tip. The click handler calls it with no
        /// confirmation step.
        /// </summary>
        private void ClearAllRecord()
        {
            try
            {
                // Database rows go first, then the recording files. The grid is reloaded
                // afterwards so it shows the emptied table.
                DbOprt.DeleteAllRec();

                string path = GFun.GetRecordingDir();

                // Creating a missing folder keeps Directory.GetFiles from throwing; the loop then
                // has nothing to delete.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // GetFiles returns only the files directly in the folder, of any extension;
                // subfolders and their contents are left in place.
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // If one deletion throws, the rest of the files, the reload and the tip are
                    // skipped, while the database rows are already gone.
                    File.Delete(file);
                }

                // IniPlayList runs the bed and room mapping updates again, then queries today's
                // calls.
                IniPlayList();

                frmTips.ShowTip(false, "全部呼叫记录已清除");
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearAllRecord();
        }

        private void btnExport_Excel_Click(object sender, EventArgs e)
        {
            try
            {
                // A null DataSource and an empty grid both end with the same tip, and no file
                // dialog opens.
                if (dgvRecording.DataSource != null)
                {
                    if (dgvRecording.Rows.Count == 0)
                    {
                        frmTips.ShowTip(true, "不能导出空表");

                        return;
                    }

                    using (SaveFileDialog dlgSave = new SaveFileDialog())
                    {
                        // The filter offers only .xls, which matches the legacy workbook format
                        // used by SaveAs in DataSetToExcel.
                        dlgSave.Filter = "xls|*.xls";

                        if (dlgSave.ShowDialog() == DialogResult.OK)
                        {
                            // The worker reads the target path from this field, so it must be set
                            // before the worker starts.
                            FElsName = dlgSave.FileName;

                            //设置一个BackgroundWorker，作为UI和后台workers传递对象。  

                            using (BackgroundWorker BakWork_Excel = new BackgroundWorker())
                            {
                                BakWork_Excel.DoWork += new DoWorkEventHandler(BakWork_Excel_DoWork);
                                // Progress and completion events are raised on the thread that
                                // started the worker, the UI thread here, so their handlers may
                                // touch forms directly.
                                BakWork_Excel.ProgressChanged += new ProgressChangedEventHandler(BakWork_Excel_ProgressChanged);
                                BakWork_Excel.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BakWork_Excel_RunWorkerCompleted);
                                BakWork_Excel.WorkerReportsProgress = true;
                                // The export runs on a worker thread. The wait form below is given
                                // the total row count and is closed from RunWorkerCompleted, which
                                // finds it by type.
                                BakWork_Excel.RunWorkerAsync();
                            }

                            // Assumes the data source is a DataTable, which every query in this
                            // control sets.
                            frmWaitSaveExcel.ShowWaitUpdate((dgvRecording.DataSource as DataTable).Rows.Count);
                        }
                    }
                }
                else
                {
                    frmTips.ShowTip(true, "不能导出空表");
                }
            }
            catch(Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void BakWork_Excel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The wait form is found by type among the open forms. If it is no longer open,
                // nothing happens.
                frmWaitSaveExcel frmOK = (frmWaitSaveExcel)GFun.GetOpenForm(typeof(frmWaitSaveExcel));
                if (frmOK != null)
                {
                    frmOK.Close();
                }
            }
            catch(Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void BakWork_Excel_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                frmWaitSaveExcel frmOK = (frmWaitSaveExcel)GFun.GetOpenForm(typeof(frmWaitSaveExcel));
                if (frmOK != null)
                {
                    // The value passed on is the sheet row number that DataSetToExcel sent, not a
                    // percentage.
                    frmOK.UpdateShowText(e.ProgressPercentage);
                }
            }
            catch(Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void BakWork_Excel_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The catch keeps exceptions from reaching RunWorkerCompleted as an error. The
                // wait form is closed either way.
                DataSetToExcel(sender as BackgroundWorker, (dgvRecording.DataSource as DataTable), FElsName);
            }
            catch(Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Names all four codes 0 to 3, while the grid's EtnType painter names only 0 and 1, so the
        /// same code can read differently on screen and in the export.
        /// </summary>
        private string GetCallEtnTypeStr(int EtnType)
        {
            // Unknown codes are shown as "床头分机".
            string retStr = "床头分机";
            switch (EtnType)
            {
                case 0:
                    retStr = "床头分机";
                    break;
                case 1:
                    retStr = "卫生间分机";
                    break;
                case 2:
                    retStr = "手持分机";
                    break;
                case 3:
                    retStr = "门口机";
                    break;              
            }

            return retStr;
        }

        /// <summary>
        /// The times come from the DataTable row, not from grid cells, so the worker thread needs
        /// no grid access for this column.
        /// </summary>
        private string GetTalkLength(System.Data.DataTable dt, int RowIndex)
        {
            string talkLen = string.Empty;

            try
            {
                // A row index past the table end returns an empty string.
                if (RowIndex < dt.Rows.Count)
                {
                    object objStop = dt.Rows[RowIndex]["StopTime"];
                    object objPickup = dt.Rows[RowIndex]["PickupTime"];

                    if (objStop.GetType() != typeof(System.DBNull)
                                && objPickup.GetType() != typeof(System.DBNull))
                    {
                        // Same conversion as the grid cell: the span's text is parsed as a time of
                        // day and printed as "mm:ss", so 00:02:15 becomes "02:15".
                        talkLen = Convert.ToString((Convert.ToDateTime(objStop) - Convert.ToDateTime(objPickup)));

                        talkLen = Convert.ToDateTime(talkLen).ToString("mm:ss");
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

            return talkLen;
        }

        /// <summary>
        /// Writes one header row and one sheet row per table row, one cell at a time through COM,
        /// then saves the workbook as .xls. Excel is always torn down in finally.
        /// </summary>
        public void DataSetToExcel(BackgroundWorker Worker, System.Data.DataTable dt, string SaveFile)
        {
            Excel.Application excel = null;
            Excel._Workbook xBk = null;
            Excel._Worksheet xSt = null;

            try
            {
                Missing miss = Missing.Value;
                // Each export starts its own Excel instance, which needs Excel installed on the
                // machine.
                excel = new Excel.ApplicationClass();

                xBk = excel.Workbooks.Add(miss);
                xSt = (Excel._Worksheet)xBk.ActiveSheet;

                //写标题
                Int32 rowIndex = 1;
                Int32 colIndex = 0;


                //设置显示的类型的字段名
                string[] strFildName = new string[] {"CallFlag", "EtnType", "EtnCode", "BedNo","RoomName", 
                                                     "StartTime", "StopTime", "ClearTime", "TalkLen" };

                // Nine headers for nine fields. PickupTime is not exported as a column and is used
                // only to work out the talk length.
                String[] strColNames = new String[] { "呼叫标识", "分机类型", "分机号", "床位号", "房间号", "开始时间", "结束时间", "清除时间", "通话时间" };
                foreach (String col in strColNames)
                {
                    colIndex++;
                    // excel.Cells refers to the active sheet, which is xSt, so the headers land in
                    // sheet row 1, columns 1 to 9.
                    excel.Cells[1, colIndex] = col;
                }

                // Header widths are set by sheet column number: 1 is the call flag, 2 the unit
                // type, 5 to 7 the room and times.
                xSt.get_Range(excel.Cells[1, 1], excel.Cells[1, 1]).ColumnWidth = 14;
                xSt.get_Range(excel.Cells[1, 2], excel.Cells[1, 2]).ColumnWidth = 10;
                xSt.get_Range(excel.Cells[1, 5], excel.Cells[1, 7]).ColumnWidth = 22;

                //设置标题文字水平居中
                xSt.get_Range(excel.Cells[1, 1], excel.Cells[1, 8]).HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;

                int pre = 0;
                //写表数据
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // Sheet row numbers start at 2 because row 1 holds the headers.
                    rowIndex++;
                    colIndex = 0;
                    // The column order comes from strFildName and must match the order of the
                    // headers in strColNames.
                    for (int i = 0; i < strFildName.Length; i++)
                    {
                        colIndex++;

                        string strFild = strFildName[i];
                        // TalkLen has no field in the DataTable, so it is computed from the table
                        // row matching this sheet row.
                        if (strFild == "TalkLen")
                        {
                            // rowIndex counts sheet rows: row 1 is the header, so the first data
                            // row is sheet row 2 and table row 0. Hence the minus 2.
                            excel.Cells[rowIndex, colIndex] = GetTalkLength(dt, rowIndex - 2);
                        }
                        else
                        {
                            // ToString turns DBNull into an empty string, so obj is never null
                            // here and empty fields are still written.
                            object obj = row[strFild].ToString();
                            if (obj != null)
                            {
                                if (strFild == "EtnType")
                                {
                                    // EtnType arrives as digit text and is mapped to a name; codes
                                    // outside 0 to 3 fall back to the default name.
                                    obj = GetCallEtnTypeStr(Convert.ToInt32(obj.ToString()));
                                }

                                // Each value is written with one space added on both sides; for
                                // example "5" becomes " 5 ".
                                obj = " " + obj.ToString() + " ";
                                excel.Cells[rowIndex, colIndex] = obj;
                                // The value reported is the sheet row number, not a percentage. It
                                // is called once per written field, so the same row is reported
                                // several times.
                                Worker.ReportProgress(rowIndex);
                            }
                        }

                        // Every data cell is centred on its own, which adds one COM range call per
                        // cell on top of the write.
                        xSt.get_Range(excel.Cells[rowIndex, colIndex], excel.Cells[rowIndex, colIndex]).HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    }
                    pre++;
                }

                excel.Visible = false;
                // The legacy workbook format matches the ".xls" filter offered in the save dialog.
                xBk.SaveAs(SaveFile, Excel.XlFileFormat.xlWorkbookNormal,
                                    miss, miss, miss, miss,
                                    Excel.XlSaveAsAccessMode.xlExclusive, miss, miss, miss,
                                    miss, miss);

                // The first argument asks Excel to save changes on close. The file has already
                // been written by SaveAs.
                xBk.Close(true, miss, miss);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            finally
            {
                // This block runs after a successful export and after a failed one, so Excel is
                // quit and its process ended whenever it was started.
                if (excel != null)
                {
                    try
                    {
                        // Quit alone may leave the Excel process running while COM references remain, so
                        // the process is then ended by its window's process id.
                        excel.Quit();

                        Kill(excel);
                    }
                    catch (Exception ex)
                    {
                        Excp.WriterExcp(ex);
                    }
                }

                // COM wrappers are released in order: sheet, then workbook, then application.
                if (xSt != null)
                {
                    ReleaseObject(xSt);
                }
                if (xBk != null)
                {
                    ReleaseObject(xBk);
                }
                if (excel != null)
                {
                    ReleaseObject(excel);
                }
            }
        }

        /// <summary>
        /// Releases one COM wrapper and forces a collection. Setting obj to null clears only this
        /// method's parameter, not the caller's variable.
        /// </summary>
        private void ReleaseObject(object obj)
        {
            try
            {
                // ReleaseComObject lowers the wrapper's reference count on the underlying COM
                // object.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                obj = null;
            }
            finally
            {
                // The forced collection releases any leftover runtime wrappers that still hold COM
                // references.
                GC.Collect();
            }
        }

        /// <summary>
        /// A Win32 function that writes the id of the process owning a window into ID.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out Int32 ID);
        /// <summary>
        /// Ends the Excel process outright. Anything unsaved in that instance is lost, so it is
        /// called only after SaveAs and Close.
        /// </summary>
        public static void Kill(Excel.Application excel)
        {
            // The Excel window handle is used to find the owning process id for the kill.
            IntPtr ip = new IntPtr(excel.Hwnd);
            int id = 0;
            GetWindowThreadProcessId(ip, out id);
            // GetProcessById throws if no process has that id, for example when Quit has already
            // ended Excel. The catch in DataSetToExcel handles it.
            Process p = Process.GetProcessById(id);
            p.Kill();
        }
    }
}
