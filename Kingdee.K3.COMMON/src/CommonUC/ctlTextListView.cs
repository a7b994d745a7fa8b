/*
 * A TextBox that drops down a ListView of matching rows as the user types, and copies the chosen
 * row into the box. m_mthInitListView must run once the box sits on a form: it creates the timers
 * and the ListView, places the list beside the box, hooks the events, can load initial data, and
 * builds a local filter from m_strFieldsArr. Each user edit restarts a delay timer. In
 * fromDataBase mode its tick requeries the SQL template with :FindText filled in, or filters the
 * rows already fetched; in fromListView mode it only searches the list's items. m_mthFillData
 * rebuilds the items from m_dtvDataSouse and tags each with its DataRowView. The highlight is
 * painted by hand, and the highlighted item's own colors are kept in m_colBackColor and
 * m_colFormColor. Choosing a row sets Text, Value and SelectedItem, hides the list and raises
 * ItemSelectedOK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Kingdee.K3.COMMON.DataAccess;

namespace Kingdee.K3.COMMON.CommonUC
{
	/// <summary>
	/// textBox AutoComplete
	/// It can list All rows depend on the value your input.
	/// </summary>
	public sealed class ctlTextListView : TextBox
	{
		/// <summary>
		/// Sets where m_mthInitListView places the list: below or above the box, flush with its
		/// left or its right edge.
		/// </summary>
		public enum ListViewAlign
		{
			LeftBottom = 0,
			LeftTop = 1,
			RightBottom = 2,
			RightTop = 3
		}

		/// <summary>
		/// fromDataBase requeries or filters rows as the text changes; fromListView only moves the
		/// highlight among items already listed.
		/// </summary>
		public enum findMode
		{
			fromDataBase=0,
			fromListView=1
		}

		/// <summary>
		/// Direction for m_mthSelectRecord: one item up or down.
		/// </summary>
		public enum selectPoint
		{
			UP = 0,
			Down = 1
		}
		
		/// <summary>
		/// Save-field value of the last chosen row; m_mthSelectOK sets it and m_mthFindDate clears
		/// it, so Enter sends Tab alone only while a choice stands.
		/// </summary>
		public string Value;
		/// <summary>
		/// Row behind the last choice, read from the item's Tag by m_mthSelectOK and cleared by
		/// each new search.
		/// </summary>
		public DataRowView SelectedItem=null;
		private clsColumns_VO[] m_listViewColumnsArr;
		/// <summary>
		/// Delay timer restarted on each user edit; its tick runs m_mthTimerFind.
		/// </summary>
		private Timer m_timer;//定时器
		/// <summary>
		/// Drives the drop-down animation by growing the list's height on each tick.
		/// </summary>
		private Timer m_timerShow;//定时器
		/// <summary>
		/// m_mthSelectOK clears it before writing Text, so that write starts no search; the next
		/// TextChanged sets it back to true.
		/// </summary>
		private bool m_blnFindDate=true;//在TextChanged中区分是用户改变还是选定
		/// <summary>
		/// Created by m_mthInitListView and added to the form's controls, not the box's, so it can
		/// overlap other controls.
		/// </summary>
		public ListView m_listView;
		/// <summary>
		/// Un-highlighted back and fore colors of the item currently painted with the highlight;
		/// they are restored to it when the highlight moves.
		/// </summary>
		public Color m_colBackColor;
		public Color m_colFormColor;
		/// <summary>
		/// Text last sent to the database by m_mthGetSubData; a later text that still contains it
		/// may be filtered locally instead.
		/// </summary>
		private string m_strFindText="m_mthGetIntData";
		/// <summary>
		/// RowFilter template built by m_mthInitListView, with :FindText standing for the typed
		/// text.
		/// </summary>
		private string m_strLocalSQL="";
		private Point m_listViewLocation=new Point(0,0);
		/// <summary>
		/// View that m_mthFillData reads; it is replaced whenever the table changes and filtered by
		/// m_mthFindDataFromTempTable.
		/// </summary>
		public DataView m_dtvDataSouse;
		private string[] m_strFindTextArr;
		/// <summary>
		/// Item found by the last search in the list, or null.
		/// </summary>
		private ListViewItem m_lsv;
		//为了在Form左击时不显示
		private bool m_blnMouseDown=false;

		#region 公共变量
		private findMode _findDataMode=findMode.fromDataBase;
		[System.ComponentModel.Description("当用户选取了某项数据后发生")]
		[System.ComponentModel.Category("行为")]
		public event EventItemSelectedOK ItemSelectedOK;
		/// <summary>
		/// Fields tested by the local LIKE filter; this must be set before m_mthInitListView, whose
		/// loop over it cannot run on null.
		/// </summary>
		[System.ComponentModel.Description("本地查找字段数组")]
		[System.ComponentModel.Category("数据")]
		public string[] m_strFieldsArr
		{
			set
			{
				this.m_strFindTextArr	= value;
			}
			get
			{
				return this.m_strFindTextArr;
			}
		}
		[System.ComponentModel.Description("即时查找方式")]
		[System.ComponentModel.Category("数据")]
		public findMode findDataMode
		{
			set
			{
				_findDataMode	= value;
			}
			get
			{
				return _findDataMode;
			}
		}
		private ListViewAlign _m_ListViewAlign	= ListViewAlign.LeftBottom;
		[System.ComponentModel.Description("ListView对齐方式")]
		[System.ComponentModel.Category("外观")]
		public ListViewAlign m_ListViewAlign
		{
			set
			{
				this._m_ListViewAlign	= value;
			}
			get
			{
				return this._m_ListViewAlign;
			}
		}
		/// <summary>
		/// The setter also rebuilds m_dtvDataSouse, but the items are refilled only by a later
		/// fill.
		/// </summary>
		private DataTable _m_dtbDataSourse;
		[System.ComponentModel.Browsable(false)]
		public DataTable m_dtbDataSourse
		{
			set
			{
				this._m_dtbDataSourse	= value;
				this.m_dtvDataSouse		= new DataView(this._m_dtbDataSourse);
			}
			get
			{
				return this._m_dtbDataSourse;
			}
		}
		private string _m_strSaveField="FItemID";
		[System.ComponentModel.Description("保存值字段名,必填,默认为:FItemID")]
		[System.ComponentModel.Category("数据")]
		public string m_strSaveField
		{
			set
			{
				_m_strSaveField		= value;
			}
			get
			{
				return _m_strSaveField;
			}
		}
		private string _m_strShowField="FNumber";
		[System.ComponentModel.Description("显示值字段名,必填,默认为:FNumber")]
		[System.ComponentModel.Category("数据")]
		public string m_strShowField
		{
			set
			{
				_m_strShowField		= value;
			}
			get
			{
				return _m_strShowField;
			}
		}
		//定义查询语句
		private string _m_strSQL;
		/// <summary>
		/// m_mthGetIntData replaces :FindText here with nothing, m_mthGetSubData with the saved
		/// text (quotes doubled), and m_mthGetData runs the SQL unchanged.
		/// </summary>
		[System.ComponentModel.Description("SQL查询语句")]
		[System.ComponentModel.Category("数据")]
		public string m_strSQL
		{
			set
			{
				_m_strSQL=value;
			}
			get
			{
				return _m_strSQL;
			}
		}
		/// <summary>
		/// X is the list's width and Y its full height, in pixels.
		/// </summary>
		private Point _m_listViewSize=new Point(200,100);
		[System.ComponentModel.Category("外观")]
		[System.ComponentModel.Description("ListView控件大小")]
		public Point m_listViewSize
		{
			set
			{
				_m_listViewSize	= value;
			}
			get
			{
				return this._m_listViewSize;
			}
		}
		/// <summary>
		/// Read only by m_mthInitListView: when true it hooks the Enter handler and loads the
		/// initial data.
		/// </summary>
		private bool _m_blnFocuseShow=false;
		[System.ComponentModel.Category("数据")]
		[System.ComponentModel.Description("是否在控件获取焦点时显示ListView")]
		public bool m_blnFocuseShow
		{
			set
			{
				this._m_blnFocuseShow	= value;
			}
			get
			{
				return this._m_blnFocuseShow;
			}
		}
		/// <summary>
		/// Write-only; false keeps m_mthShowListView from opening the list and makes leaving the
		/// box hide it.
		/// </summary>
		private bool _m_blnListViewVisible=true;
		public bool m_blnListViewVisible
		{
			set
			{
				this._m_blnListViewVisible	= value;
			}
		}
		/// <summary>
		/// Copied into m_timer's interval only in m_mthInitListView, so it must be set before that
		/// call.
		/// </summary>
		private int _m_intDelayTime=300;
		[System.ComponentModel.Description("查找数据延迟时间")]
		[System.ComponentModel.Category("数据")]
		public int m_intDelayTime
		{
			set
			{
				_m_intDelayTime	= value;
			}
			get
			{
				return _m_intDelayTime;
			}
		}

		/// <summary>
		/// Invoked only from m_mthInitListView, when m_blnFocuseShow is true and findDataMode is
		/// not fromDataBase; a null table shows an error message.
		/// </summary>
		[System.ComponentModel.Description("用户在此事件内自定义获取数据的方法,只适用于findDataMode != findMode.fromDataBase的情况")]
		[System.ComponentModel.Category("行为")]
		public event EventExecuteGetDataMethod GetListDataSource;

		public delegate DataTable EventExecuteGetDataMethod(); 

		public delegate void EventItemSelectedOK(object s, System.EventArgs e);
		
		#endregion


		#region 构造函数
		/// <summary>
		/// 需要从外部获取数据源的构造函数
		/// </summary>
		public ctlTextListView()
		{
			InitializeComponent();
		}
		/// <summary>
		/// 需要从外部获取数据源的构造函数
		/// </summary>
		/// <param name="container"></param>
		public ctlTextListView(System.ComponentModel.IContainer container)
		{
			container.Add(this);

			InitializeComponent();
		}
		#endregion

		#region 事件
		//监听控件键盘点击事件
		public void ctlTextListView_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter with a visible highlighted item commits it and sends Tab; otherwise it sends
			// Tab only once a value is chosen. Up and Down are marked handled so the caret stays
			// put while the highlight moves.
			switch(e.KeyCode)
			{
				case Keys.Enter:
					if (m_listView.Visible==true && m_listView.SelectedItems.Count > 0)
					{
						m_mthSelectOK();
						SendKeys.SendWait("{Tab}");
					}
					else
					{
						if(this.Value!=null)
						{
							SendKeys.SendWait("{Tab}");
						}
					}
					break;
				case Keys.Up:
					e.Handled = true;
					m_mthSelectRecord(selectPoint.UP);
					break;
				case Keys.Down:
					e.Handled = true;
					m_mthSelectRecord(selectPoint.Down);
					break;
				case Keys.Right:
					break;
			}
		}
		/// <summary>
		/// Same key handling for a bare key code, with nothing marked handled.
		/// </summary>
		public void ctlTextListView_KeyDown(Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Enter:
					if (m_listView.Visible==true && m_listView.SelectedItems.Count > 0)
					{
						m_mthSelectOK();
						SendKeys.SendWait("{Tab}");
					}
					else
					{
						if(this.Value!=null)
						{
							SendKeys.SendWait("{Tab}");
						}
					}
					break;
				case Keys.Up:
					m_mthSelectRecord(selectPoint.UP);
					break;
				case Keys.Down:
					m_mthSelectRecord(selectPoint.Down);
					break;
				case Keys.Right:
					break;
			}
		}

		//监听控件失去焦点事件
		private void ctlTextListView_Leave(object sender, System.EventArgs e)
		{
			// Since && binds before ||, the list hides when it is visible without focus, or at any
			// time while m_blnListViewVisible is false.
			if(!m_listView.Focused && m_listView.Visible==true || _m_blnListViewVisible==false)
			{
				m_listView.Visible=false;
			}
		}
		//监听控件获得焦点事件
		private void ctlTextListView_Enter(object sender, System.EventArgs e)
		{
			// Hooked only when m_blnFocuseShow was true at init.
			if(_m_blnFocuseShow==true && m_listView.Visible==false)
			{
				if(this.Text.Trim().ToUpper()!="") 
				{
					//判断是否与选中的相同,通过比较tag.row中主键的降序,
					//如果有两行名字相同,直接通过名字比较会出错
					if(m_listView.SelectedItems.Count>0)
					{
						// The search runs again only when the highlighted row is no longer the
						// chosen one, so the highlight follows the typed text.
						if(!((DataRowView)m_listView.SelectedItems[0].Tag).Equals(SelectedItem))
						{
							m_mthFindDateFromListView(this.Text.Trim().ToUpper());
						}
					}
				}
				m_mthShowListView();
				// Cleared so that ctlTextListView_MouseDown lets the next press pass without
				// toggling the list.
				m_blnMouseDown=false;
			}
		}
		//监听控件鼠标点下事件
		private void ctlTextListView_MouseDown(object sender, MouseEventArgs e)
		{
			//控制在form上打开未选中时listview刚刚关掉,后又打开
			if(m_blnMouseDown==true)
			{
				// A later press toggles the list: a visible list is hidden, and a hidden one is
				// reopened through the Enter handler, which opens it only when m_blnFocuseShow is
				// set.
				if(m_listView.Visible==true)
				{
					m_listView.Visible=false;
				}
				else
				{
					ctlTextListView_Enter(sender,e);
				}
			}
			m_blnMouseDown=true;
		}
		//监听控件值改变事件
		private void ctlTextListView_TextChanged(object sender, System.EventArgs e)
		{
			if(this.Focused && m_blnFindDate)//判断是否是用户改变的值
			{
				// The timer is stopped and started again, so the search waits for a pause of the
				// set delay; edits made while the box lacks focus start no search.
				m_timer.Dispose();
				m_timer.Start();
			}
			m_blnFindDate=true;
		}
		//监听控件鼠标移入-在查询时View显示时移动鼠标到此控件则获得焦点
		private void ctlTextListView_MouseEnter(object sender, System.EventArgs e)
		{
			if(!this.Focused && m_listView.Visible==true)
			{
				// Moving the mouse onto the box while the list is open takes focus back, so typing
				// still reaches the box.
				this.Focus();
			}
		}
		//监听ListView获得焦点事件
		private void m_listView_MouseEnter(object sender, System.EventArgs e)
		{
			// Pointing at the list gives it focus and restores the highlighted item's saved
			// colors.
			m_listView.Focus();
			if(m_listView.SelectedItems.Count>0)
			{
				m_listView.SelectedItems[0].ForeColor = m_colFormColor;
				m_listView.SelectedItems[0].BackColor = m_colBackColor;
			}
		}
		//监听控件单击事件
		private void m_listView_Click(object sender, System.EventArgs e)
		{
			// Focus goes back to the box, the item is committed, and the new text is selected so
			// that typing replaces it.
			this.Focus();
			m_mthSelectOK();
			this.SelectAll();
		}
		//监听控件键盘点击事件
		public void m_listView_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Enter:
					this.Focus();
					m_mthSelectOK();
					this.SelectAll();
					break;
			}
		}
		//监听ListView失去焦点事件
		private void m_listView_Leave(object sender, System.EventArgs e)
		{
			// The list hides only when focus went somewhere other than the box.
			if(!this.Focused)
			{
				m_listView.Visible=false;
			}
		}
		/// <summary>
		/// Stopping the timer first makes one pause run one search.
		/// </summary>
		private void m_mthTimerFind(object sender, System.EventArgs e)
		{
			m_timer.Stop();
			if(_findDataMode==findMode.fromDataBase)
			{
				// Cleared text filters the full table from m_mthGetIntData, then points the view
				// back at the current table and hides the list.
				if(this.Text.Trim()=="")
				{
					this.m_dtvDataSouse= new DataView(m_dtbInitData);
					m_mthFindDataFromTempTable();
					this.m_dtvDataSouse	= new DataView(this._m_dtbDataSourse);
					//时相互调用死循环时.m_dtbDataSourse为空
					m_listView.Visible=false;
				}
				else
				{
					//如果不包含新输入的这一个word，则查询数据库，并把查询出的值赋给全局变量，方便下次判断用
					if(this.Text.Trim().IndexOf(m_strFindText,0)<0 || this.m_dtvDataSouse.Count>=50) 
					{
						// The database is queried again when the text no longer contains the last
						// database text, or when the view holds 50 or more rows. For example,
						// after a query for AB, typing ABC filters locally, but XB queries again.
						// The text is saved before the query.
						this.FindForm().Cursor = Cursors.AppStarting;
						m_strFindText=this.Text.Trim();
						m_mthGetSubData();
						this.FindForm().Cursor = Cursors.Default;                        
					}
					//包含新输入的这一个word，则在全局变量的表中搜索
					else
					{
						// Otherwise the fetched rows are filtered, and the list opens if it was
						// hidden.
						m_mthFindDate();
						if(!m_listView.Visible)
						{
							m_mthShowListView();
						}
					}
				}
			}
			else
			{
				// In fromListView mode the highlight moves, but the items are not refilled.
				m_mthFindDate();
				if(!m_listView.Visible)
				{
					m_mthShowListView();
				}
			}
		}
		#endregion


		#region 函数

		private DataTable m_dtbInitData;//仅当显示行数少于指定时,引用全部数据

		//初始化列表控件
		public void m_mthInitListView(clsColumns_VO[] p_objColumnsArr)
		{
			#region 控制定时器
			// Must run once the box is on a form, because the list is added to FindForm's
			// controls; each call adds a new list and hooks every handler again.
			this.Cursor		= Cursors.Arrow;
			m_timer			= new Timer();
			// The interval is fixed here from m_intDelayTime.
			m_timer.Interval= _m_intDelayTime;
			m_timer.Tick	+= new EventHandler(m_mthTimerFind);
			m_timerShow		= new Timer();
			// A 1 ms tick for the list's growth in m_mthShowListView_Tick.
			m_timerShow.Interval=1;
			m_timerShow.Tick+= new EventHandler(this.m_mthShowListView_Tick);
			#endregion

			m_listViewColumnsArr=p_objColumnsArr;

			//创建一个列表视图
			m_listView					= new ListView();
			//隐藏显示
			m_listView.Visible			= false;

			//创建列 并 初始化
			ColumnHeader[] l_objColumnHeaderArr = new ColumnHeader[m_listViewColumnsArr.Length];
			// One header per clsColumns_VO, in array order; m_mthFillData reads the fields in the
			// same order.
			for(int i=0;i<m_listViewColumnsArr.Length;i++)
			{
				l_objColumnHeaderArr[i]			= new System.Windows.Forms.ColumnHeader();
				l_objColumnHeaderArr[i].Text	= m_listViewColumnsArr[i].Text;
				l_objColumnHeaderArr[i].Width	= m_listViewColumnsArr[i].Width;
				l_objColumnHeaderArr[i].TextAlign=m_listViewColumnsArr[i].TextAlign;
				m_listView.Columns.Add(l_objColumnHeaderArr[i]);
			}

			//设定在列表视图中每次选择都要选择一行
			m_listView.FullRowSelect			= true;
			//给表格加上分隔线
			m_listView.GridLines				= true;
			//表格边框
			m_listView.BorderStyle				= BorderStyle.FixedSingle;
			//表格无标题
			m_listView.HeaderStyle				= ColumnHeaderStyle.None;

			//获得文本框的坐标
			if(this.Parent!=null)
			{
				// Screen position of the box's corner; with no parent it stays at the screen
				// origin.
				m_listViewLocation				= this.Parent.PointToScreen(this.Location);
			}
			//设定表格的初始值
			switch(m_ListViewAlign)
			{
				// Example with the box at (100,200), width 120 and list size (200,100): LeftBottom
				// gives (100,223), LeftTop (100,99), RightBottom (20,223), RightTop (20,100).
				case ListViewAlign.LeftBottom:
					m_listViewLocation			= new Point(m_listViewLocation.X,m_listViewLocation.Y+23);
					break;
				case ListViewAlign.LeftTop:
					m_listViewLocation			= new Point(m_listViewLocation.X,m_listViewLocation.Y-m_listViewSize.Y-1);
					break;
				case ListViewAlign.RightBottom:
					m_listViewLocation			= new Point((m_listViewLocation.X+this.Size.Width-_m_listViewSize.X),m_listViewLocation.Y+23);
					break;
				case ListViewAlign.RightTop:
					m_listViewLocation			= new Point((m_listViewLocation.X+this.Size.Width-_m_listViewSize.X),m_listViewLocation.Y-m_listViewSize.Y);
					break;
			}

			//单选
			m_listView.MultiSelect				= false;
			//头文件
			m_listView.Name						= "m_listView";
			// Converted to form client coordinates and fixed here, so moving the box later does
			// not move the list.
			m_listViewLocation					= this.FindForm().PointToClient(m_listViewLocation);
			m_listView.Location					= m_listViewLocation;

			//设定大小
			m_listView.Size						= new System.Drawing.Size(_m_listViewSize.X,_m_listViewSize.Y);
			m_listView.TabIndex					= 1;
			//设定显示方式为详细信息
			m_listView.View						= View.Details;
			this.FindForm().Controls.Add(m_listView);
			m_listView.BringToFront();
			//注册事件
			m_listView.Leave					+=new EventHandler(m_listView_Leave);
			m_listView.Click					+=new EventHandler(m_listView_Click);
			m_listView.KeyDown					+=new KeyEventHandler(m_listView_KeyDown);
			m_listView.MouseEnter+=new EventHandler(m_listView_MouseEnter);
			this.MouseEnter+=new EventHandler(ctlTextListView_MouseEnter);
			this.KeyDown	+=new KeyEventHandler(ctlTextListView_KeyDown);
			this.Leave		+= new EventHandler(this.ctlTextListView_Leave);
			this.MouseDown	+=new MouseEventHandler(this.ctlTextListView_MouseDown);
			this.TextChanged+= new EventHandler(this.ctlTextListView_TextChanged);
			
			// Initial load: a GetListDataSource handler supplies the table, but only outside
			// database mode, and then the SQL is not run. Without a handler the SQL runs, with the
			// placeholder emptied in database mode.
			if(this._m_blnFocuseShow)
			{
				this.Enter	+= new EventHandler(this.ctlTextListView_Enter);
				if(GetListDataSource!=null)
				{
					if(this.findDataMode!=findMode.fromDataBase)
					{
						DataTable l_dbtTemp=GetListDataSource();
						m_mthSetData(l_dbtTemp);
					}
				}
				else if(this._m_strSQL!=null)
				{
					if(this.findDataMode==findMode.fromDataBase)
					{
						//findDataMode为fromDataBase时由于id值特殊处理:m_strSQL查询条件中相应参数为""时(不管id=""还是id="")均会返回全部数据
						m_mthGetIntData();
					}
					else
					{
						m_mthGetData();
					}
				}
			}
			// A table assigned earlier through m_dtbDataSourse is shown here.
			if(this.m_dtbDataSourse!=null)
			{
				this.m_dtvDataSouse				= new DataView(this._m_dtbDataSourse);
				this.m_mthFillData();
			}

			// Builds one LIKE test per field joined by or; for example, FNumber and FName give
			// "FNumber LIKE '%:FindText%' or FName LIKE '%:FindText%' or ".
			foreach (string s_fieldname in m_strFindTextArr)
			{
				m_strLocalSQL=m_strLocalSQL+s_fieldname+" LIKE '%:FindText%' or ";
			}
			// These trims strip the final " or", which leaves a space after the last test.
			m_strLocalSQL=m_strLocalSQL.TrimEnd(' ');
			m_strLocalSQL=m_strLocalSQL.TrimEnd('r');
			m_strLocalSQL=m_strLocalSQL.TrimEnd('o');
		}

		/// <summary>
		/// Rebuilds every item from m_dtvDataSouse, one subitem per column, and then highlights the
		/// first item.
		/// </summary>
		public void m_mthFillData()
		{
			m_listView.Items.Clear();
			ListViewItem l_lsvItem;
			int nStartRow=0;
			int nEndRow=0;
			int nListRow=0;
			nEndRow=this.m_dtvDataSouse.Count;
			m_listView.BeginUpdate();

			ListViewItem[] newlistItems=new ListViewItem[nEndRow-nStartRow];
			string[] strTextString=new string[m_listViewColumnsArr.Length];

			for(int i=nStartRow;i<nEndRow;i++)
			{
				//需要显示的字段循环
				int j=0;
				try
				{
					for(j=0;j<m_listViewColumnsArr.Length;j++)
					{
						//获取当前行,当前产品视图的字段值
						strTextString[j]=this.m_dtvDataSouse[i][m_listViewColumnsArr[j].FieldName].ToString().Trim();
					}
				}
				catch
				{
					// A missing column stops the fill with a message, and the list stays empty.
					MessageBox.Show("数据源找不到值字段:"+m_listViewColumnsArr[j].FieldName,"填充数据",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				//把获取的值填充
				l_lsvItem=new ListViewItem(strTextString);
				// The Enter handler and m_mthSelectOK read this row back.
				l_lsvItem.Tag=this.m_dtvDataSouse[i];
				newlistItems[nListRow]=l_lsvItem;
				nListRow++;
			}
			m_listView.Items.AddRange(newlistItems);
			m_listView.EndUpdate();
			//选择第一行
			if(m_listView.Items.Count>0)
			{
				m_listView.Items[0].Selected=true;
				// The first item's own colors are saved before the highlight is painted.
				m_colBackColor=m_listView.Items[0].BackColor;
				m_colFormColor=m_listView.Items[0].ForeColor;
				m_listView.Items[0].BackColor = System.Drawing.SystemColors.Highlight;
				m_listView.Items[0].ForeColor = System.Drawing.SystemColors.Window;
			}
		}
		/// <summary>
		/// Moves the highlight one item; it does nothing while the list is hidden or at either end.
		/// </summary>
		public void m_mthSelectRecord(selectPoint p_selectPoint)
		{
			switch (p_selectPoint)
			{
				case selectPoint.UP:
					if(m_listView.Visible==false)
					{
						return;
					}
					if (m_listView.Items.Count > 0)
					{
						if (m_listView.SelectedItems.Count > 0)
						{
							if (m_listView.SelectedIndices[0] > 0)
							{
								// Restores the old item's colors and saves the new item's colors
								// before selecting it.
								m_listView.Items[m_listView.SelectedIndices[0]].BackColor=this.m_colBackColor;
								m_listView.Items[m_listView.SelectedIndices[0]].ForeColor=this.m_colFormColor;
								this.m_colBackColor=m_listView.Items[m_listView.SelectedIndices[0]-1].BackColor;
								this.m_colFormColor=m_listView.Items[m_listView.SelectedIndices[0]-1].ForeColor;
								m_listView.Items[m_listView.SelectedIndices[0]-1].Selected = true;
								// With single selection, SelectedIndices[0] now means the new
								// item, so these lines paint it and scroll to it.
								m_listView.Items[m_listView.SelectedIndices[0]].BackColor = System.Drawing.SystemColors.Highlight;
								m_listView.Items[m_listView.SelectedIndices[0]].ForeColor = System.Drawing.SystemColors.Window;
								m_listView.Items[m_listView.SelectedIndices[0]].EnsureVisible();
							}
						}
					}
					break;
				case selectPoint.Down:
					if(m_listView.Visible==false)
					{
						return;
					}
					if (m_listView.Items.Count > 0)
					{
						if (m_listView.SelectedItems.Count > 0)
						{
							if (m_listView.SelectedIndices[0] < m_listView.Items.Count-1)
							{
								m_listView.Items[m_listView.SelectedIndices[0]].BackColor=this.m_colBackColor;
								m_listView.Items[m_listView.SelectedIndices[0]].ForeColor=this.m_colFormColor;
								this.m_colBackColor=m_listView.Items[m_listView.SelectedIndices[0]+1].BackColor;
								this.m_colFormColor=m_listView.Items[m_listView.SelectedIndices[0]+1].ForeColor;
								m_listView.Items[m_listView.SelectedIndices[0]+1].Selected = true;
								m_listView.Items[m_listView.SelectedIndices[0]].BackColor = System.Drawing.SystemColors.Highlight;
								m_listView.Items[m_listView.SelectedIndices[0]].ForeColor = System.Drawing.SystemColors.Window;
								m_listView.Items[m_listView.SelectedIndices[0]].EnsureVisible();
							}
						}
						else
						{
							// With nothing selected, Down highlights the first item.
							m_listView.Items[0].Selected=true;
							m_colBackColor=m_listView.Items[0].BackColor;
							m_colFormColor=m_listView.Items[0].ForeColor;
							m_listView.Items[0].BackColor = System.Drawing.SystemColors.Highlight;
							m_listView.Items[0].ForeColor = System.Drawing.SystemColors.Window;
						}
					}
					break;
			}
		}
		//选择并触发事件
		private void m_mthSelectOK()
		{
			// Cleared first so that the Text write below starts no search.
			this.m_blnFindDate=false;
			if ((m_listView.Items.Count > 0) && (m_listView.SelectedItems.Count > 0)) 
			{
				this.SelectedItem		= (DataRowView)m_listView.SelectedItems[0].Tag;
				try
				{
					this.Text			= SelectedItem.Row[this._m_strShowField].ToString().Trim();
				}
				catch
				{
					// A missing field returns here with the list still open and ItemSelectedOK not
					// raised, though SelectedItem is already set.
					MessageBox.Show("数据源找不到显示值字段:"+this._m_strShowField,"填充数据",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				try
				{
					this.Value			= SelectedItem.Row[this._m_strSaveField].ToString().Trim();
				}
				catch
				{
					MessageBox.Show("数据源找不到保存值字段:"+this._m_strSaveField,"填充数据",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				m_listView.Visible	= false;
				if(this.ItemSelectedOK!=null)
				{
					this.ItemSelectedOK(this,new EventArgs());
				}
			}
		}

		private void m_mthShowListView()
		{
			//如果有记录，则显示下拉表格
			if((m_listView.Items.Count>0)&&_m_blnListViewVisible)
			{
				// Opens at zero height and lets m_timerShow grow it; an empty list stays closed.
				this.m_listView.Size=new System.Drawing.Size(_m_listViewSize.X,0);
				m_listView.Visible=true;
				m_timerShow.Start();
			}
		}
		private void m_mthShowListView_Tick(object sender, EventArgs e)
		{
			int temp;
			// Grows 10 pixels per tick up to the set height; for example, 95 goes 10, 20, ... 90,
			// then 95, and it stops on the next tick.
			if(this.m_listView.Size.Height<m_listViewSize.Y)
			{
				temp	= this.m_listView.Size.Height+10;
				if(temp>m_listViewSize.Y)
				{
					temp=m_listViewSize.Y;
				}
				this.m_listView.Size=new System.Drawing.Size(_m_listViewSize.X,temp);
			}
			else
			{
				m_timerShow.Stop();
			}
		}

		//查找数据
		public void m_mthFindDate()
		{
			// Each new search drops the previous choice.
			this.Value		= null;
			this.SelectedItem=null;
			if(_findDataMode == findMode.fromListView)
			{
				m_mthFindDateFromListView(this.Text.Trim().ToUpper());
			}
			else
			{
				m_mthFindDataFromTempTable();
			}
		}
		//ListView查找
		private void m_mthFindDateFromListView(string p_strFindText)
		{
			//调用函数查找含该字符的那行
			m_lsv=null;
			try
			{
				//according to "p_strFindText"
				m_lsv=m_listView.FindItemWithText(p_strFindText,true,0,true);
			}
			catch
			{}

			//有的话则显亮它
			if(m_lsv!=null)
			{
				//恢复原色
				if(m_listView.SelectedItems.Count>0)
				{
					m_listView.SelectedItems[0].BackColor = m_colBackColor;
					m_listView.SelectedItems[0].ForeColor = m_colFormColor;
				}
				//选择并保存颜色
				m_lsv.Selected = true;	
				m_colBackColor=m_lsv.BackColor;
				m_colFormColor=m_lsv.ForeColor;
				//设为蓝底白字
				m_lsv.BackColor = System.Drawing.SystemColors.Highlight;
				m_lsv.ForeColor = System.Drawing.SystemColors.Window;
				m_lsv.EnsureVisible();
			}
			else 
			{
				//没有的话则恢复原字型
				if(m_listView.SelectedItems.Count>0)
				{
					// On no match the old highlight is removed and nothing stays selected, so
					// Enter commits nothing.
					m_listView.SelectedItems[0].BackColor = m_colBackColor;
					m_listView.SelectedItems[0].ForeColor = m_colFormColor;
					m_listView.SelectedItems[0].Focused=false;
					m_listView.SelectedItems[0].Selected=false;
				}
			}
		}
		//查找并选中
		public void m_mthFindAndSelect(string p_strFindText)
		{
			// Highlights the first item whose text starts with p_strFindText and commits it if
			// found.
			m_mthFindDateFromListView(p_strFindText);
			if(m_listView.SelectedItems.Count>0)
			{
				m_mthSelectOK();
			}
		}
		//查找并填充ListView
		private void m_mthFindDataFromTempTable()
		{
			try
			{
				// Upper-cases the text and doubles quotes, so o'k becomes O''K in each LIKE test;
				// an invalid filter leaves the list as it was.
				this.m_dtvDataSouse.RowFilter=m_strLocalSQL.Replace(":FindText",this.Text.Trim().ToUpper().Replace("'","''"));
			}
			catch
			{
				return;
			}
			this.m_mthFillData();
		}
		//获得数据
		private void m_mthGetData()
		{
			// Runs the SQL unchanged; the list is refilled only when the result is not null.
			this._m_dtbDataSourse	= query(this._m_strSQL);
			if(this._m_dtbDataSourse!=null)
			{
				this.m_dtvDataSouse		= new DataView(this._m_dtbDataSourse);
				this.m_mthFillData();
			}
		}
		//设置数据
		private void m_mthSetData(DataTable p_dtbSource)
		{
			if(p_dtbSource!=null)
			{
				this._m_dtbDataSourse	= p_dtbSource;
				this.m_dtvDataSouse		= new DataView(this._m_dtbDataSourse);
				this.m_mthFillData();
			}
			else
			{
				MessageBox.Show("从数据库获取数据失败！","获取数据",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		//获得数据(仅当显示行数少于指定时,引用全部数据)
		private void m_mthGetIntData()
		{
			string SQLfromall="";
			//获取整个表格数据
			SQLfromall=this._m_strSQL.Replace(":FindText","");
			// Kept in m_dtbInitData, apart from _m_dtbDataSourse, so that cleared text can return
			// to the full rows.
			m_dtbInitData			= query(SQLfromall);
			if(this.m_dtbInitData!=null)
			{
				this.m_dtvDataSouse	= new DataView(this.m_dtbInitData);
				this.m_mthFillData();
				this.m_mthShowListView();
			}
		}
		private void m_mthGetSubData()
		{
			//创建SQL的局部变量
			string SQLfromlocal="";
			//调用，并传入返回关键字
			SQLfromlocal			= _m_strSQL.Replace(":FindText",m_strFindText.Replace("'","''"));
			//获取数据
			this._m_dtbDataSourse	= query(SQLfromlocal);
			//如果为空则不予执行
			if(this._m_dtbDataSourse!=null)
			{
				this.m_dtvDataSouse	= new DataView(this._m_dtbDataSourse);
				this.m_mthFillData();
				this.m_mthShowListView();
			}
		}
		private System.Data.DataTable query(string strSQL)
		{
			//创建数据访问对象
			AccessFromCom	ctlComAccess=null;
			//定义返回的数据表
			DataTable dtb_Local=null;
			try
			{
				//对象实例化
				ctlComAccess	=new AccessFromCom();
				//获取总记录数并返回DataTable类型
				dtb_Local=ctlComAccess.GetDataTable(strSQL);
			}
			catch (Exception)
			{
				// Query errors give a null result. Callers check only for a null result.
				dtb_Local=null;
			}
			return dtb_Local;
		}
		#endregion

		#region 组件设计器生成的代码
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container; the ListView was added to the form's controls, not
			// to components.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion
	}

}
