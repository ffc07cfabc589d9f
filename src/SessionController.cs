/*
 * Wraps a QueryRunner for one work folder. It turns the runner's result rows into WinForms check
 * lists, trees, list views and combo boxes, and writes check and option changes back as
 * parameterized calls. Most methods need Connect or ResetState to have run first, because they use
 * Query. Most readers follow one pattern: clear the parameters, add new ones in order, call a
 * QueryRunner action, then read RowCount and GetRow or GetItem and split each row with the shared
 * separator. While lists are being filled, the IsSuppressed and IsSelecting flags are raised so
 * that WriteFlag writes nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;

public sealed partial class SessionController
{
	/// <summary>
	/// Work-folder key set in Connect and passed to Query.Open; separate from SelectedKey, which is
	/// what GetCurrentKey returns.
	/// </summary>
	public string CurrentKey;
	public int PageIndex;
	/// <summary>
	/// Field separator used only by ReadValue; the list fillers resolve their own separator string
	/// instead.
	/// </summary>
	public string Separator;
	/// <summary>
	/// Polled by ShowProgress while its window runs; any non-zero value set through SetResultCode
	/// shows one message and is reset to zero.
	/// </summary>
	public int ResultCode;
	public bool IsReady;
	public string SelectedKey;
	public string LastItem;
	/// <summary>
	/// True only while LoadCheckLists fills the primary list, so WriteFlag returns without writing
	/// during that fill.
	/// </summary>
	public bool IsSuppressed;
	/// <summary>
	/// True only while FillSecondaryList fills the secondary list, with the same effect on
	/// WriteFlag.
	/// </summary>
	public bool IsSelecting;
	public string Caption;
	/// <summary>
	/// Normalized folder of the selected key, or empty when no key is set; set by SetBasePath and
	/// cleared by the constructor and ResetState.
	/// </summary>
	public string basePath;
	/// <summary>
	/// Parsed in LoadCheckLists from the first field of the first priority item, falling back to 1
	/// when that field is not a number.
	/// </summary>
	public int Priority;
	public QueryRunner Query;
	/// <summary>
	/// Holds every row read by ReadItems except the last one; the tree and list fillers iterate it.
	/// </summary>
	public ColumnGrid Rows = new ColumnGrid();
	public CellList Selected = new CellList();
	/// <summary>
	/// Existing non-empty output files collected by CollectExistingFiles; FetchFirstValue also
	/// empties it.
	/// </summary>
	public CellList Paths = new CellList();
	/// <summary>
	/// Fixed capacity of 1000, and every slot starts as null.
	/// </summary>
	public ScanRecord[] Records = new ScanRecord[1000];
	public ColumnGrid Backup = new ColumnGrid();
	public ColumnGrid Staging = new ColumnGrid();

	/// <summary>
	/// Static, so every SessionController shares the option rows that LoadOptions loads.
	/// </summary>
	public static CellList Options = new CellList();

	public SessionController()
	{
		SelectedKey = string.Empty;
		basePath = string.Empty;
	}

	/// <summary>
	/// Any previous runner is closed before it is replaced. The new one is opened with the first
	/// work-folder key and then connected to the database path using the current UI language.
	/// </summary>
	public void Connect()
	{
		CurrentKey = MainForm4.WorkFolders.Get(1);
		if (Query != null)
		{
			Query.Close();
		}
		Query = new QueryRunner();
		Query.Open(1, CurrentKey);
		string language = MainForm4.Strings.Language;
		string databasePath = MainForm4.Paths.GetDatabasePath();
		Query.Connect(databasePath, language);
	}

	/// <summary>
	/// Lowers both fill guards, clears the selection and its folder, marks the session ready and
	/// reconnects; always returns true.
	/// </summary>
	public bool ResetState()
	{
		MainForm4.Log.Log(StringResolver.Resolve(963745058));
		IsSuppressed = false;
		IsSelecting = false;
		IsReady = true;
		SelectedKey = string.Empty;
		basePath = string.Empty;
		Connect();
		return true;
	}

	public bool CloseSession()
	{
		Query.Close();
		return true;
	}

	/// <summary>
	/// Runs a count query with SelectedKey as its only parameter and returns the runner's count.
	/// </summary>
	public int ExecuteCount()
	{
		MainForm4.Log.Log(string.Format(StringResolver.Resolve(963745033), GetCurrentKey()));
		Query.ClearParameters();
		Query.AddParameter(GetCurrentKey());
		return Query.RunCount();
	}

	/// <summary>
	/// A non-zero status from RunQuery is returned as decimal text, so status 5 gives "5".
	/// Otherwise it returns the first row loaded by LoadFirst, or an empty string when no rows came
	/// back.
	/// </summary>
	public string FetchFirstValue()
	{
		Paths.Clear();
		int result = Query.RunQuery();
		if (result != 0)
		{
			return result.ToString();
		}
		Query.LoadFirst();
		if (Query.RowCount() <= 0)
		{
			return string.Empty;
		}
		return Query.GetRow(0);
	}

	/// <summary>
	/// Enqueues one item as the sole parameter, logging before and after each step; always returns
	/// true.
	/// </summary>
	public bool QueueItem(string item)
	{
		MainForm4.Log.Log(StringResolver.Resolve(963745125));
		MainForm4.Log.Log(string.Format(StringResolver.Resolve(963745137), item));
		MainForm4.Log.Log(StringResolver.Resolve(963745118));
		Query.ClearParameters();
		MainForm4.Log.Log(StringResolver.Resolve(963745106));
		Query.AddParameter(item);
		MainForm4.Log.Log(StringResolver.Resolve(963745190));
		Query.Enqueue();
		MainForm4.Log.Log(StringResolver.Resolve(963745210));
		return true;
	}

	/// <summary>
	/// Copies each loaded row except the last into Rows and keeps the last one in LastItem, which
	/// FillTree compares item text against. With three rows, rows 0 and 1 go into Rows and row 2
	/// becomes LastItem.
	/// </summary>
	public bool ReadItems()
	{
		Query.LoadItems();
		int count = Query.RowCount();
		Rows.ClearAll();
		// Stops one short of count, so the final row never enters Rows.
		for (int i = 0; i < count - 1; i++)
		{
			Rows.AddValue(Query.GetRow(i));
		}
		LastItem = Query.GetRow(count - 1);
		return true;
	}

	/// <summary>
	/// Lists only rows whose first field equals the item kind, all unchecked. Unlike the other
	/// fillers it does not call ReadItems, so it shows Rows as last read.
	/// </summary>
	public void FillCheckList(CheckedListBox list)
	{
		string separator = StringResolver.Resolve(963747113);
		list.Items.Clear();
		for (int i = 0; i < Rows.GetRowCount(); i++)
		{
			string kind = TextUtil.GetField(1, Rows.GetValue(i), separator);
			string text = TextUtil.GetField(2, Rows.GetValue(i), separator);
			if (kind == StringResolver.Resolve(963745166))
			{
				list.Items.Add(text);
				list.SetItemChecked(list.Items.Count - 1, false);
			}
		}
	}

	/// <summary>
	/// Rows must list each group before its sections and each section before its items, because the
	/// group and section fields index nodes that already exist. If no item matches LastItem, the
	/// selection falls back to the first item of the first section of the first group, and with no
	/// item at all nothing is selected.
	/// </summary>
	public void FillTree(TreeView tree)
	{
		// Refreshes Rows and LastItem before the tree is rebuilt.
		ReadItems();
		string separator = StringResolver.Resolve(963747113);
		int selectedGroup = 0;
		int selectedSection = 0;
		int selectedItem = 0;
		tree.Nodes.Clear();
		for (int i = 0; i < Rows.GetRowCount(); i++)
		{
			string row = Rows.GetValue(i);
			string kind = TextUtil.GetField(1, row, separator);
			string text = TextUtil.GetField(2, row, separator);
			// Field 3 is the group index and field 4 the section index within that group; both
			// default to 0 when not numeric.
			int group = TextUtil.ToInt(TextUtil.GetField(3, row, separator), 0);
			int section = TextUtil.ToInt(TextUtil.GetField(4, row, separator), 0);
			// A row whose kind matches none of the three resolved strings adds no node.
			if (kind == StringResolver.Resolve(963745181))
			{
				tree.Nodes.Add(text);
			}
			if (kind == StringResolver.Resolve(963745168))
			{
				tree.Nodes[group].Nodes.Add(text);
			}
			if (kind == StringResolver.Resolve(963745166))
			{
				tree.Nodes[group].Nodes[section].Nodes.Add(text);
				if (text == LastItem)
				{
					selectedGroup = group;
					selectedSection = section;
					// Index of the node just added; if several items match LastItem, the last
					// match wins.
					selectedItem = tree.Nodes[group].Nodes[section].Nodes.Count - 1;
				}
			}
		}
		// The checks run left to right, so each level is indexed only after the level above it has
		// nodes.
		if (tree.Nodes.Count == 0 || tree.Nodes[selectedGroup].Nodes.Count == 0 || tree.Nodes[selectedGroup].Nodes[selectedSection].Nodes.Count == 0)
		{
			return;
		}
		tree.Nodes[selectedGroup].Expand();
		tree.Nodes[selectedGroup].Nodes[selectedSection].Expand();
		tree.SelectedNode = tree.Nodes[selectedGroup].Nodes[selectedSection].Nodes[selectedItem];
		tree.Focus();
	}

	/// <summary>
	/// FillListViewDetailed with no minimum-length filter.
	/// </summary>
	public void FillListView(ListView view)
	{
		FillListViewDetailed(view, false);
	}

	/// <summary>
	/// Adds one checked entry per item-kind row, holding a numbered caption, the duration, and a
	/// subitem formatted from group, section, text and the Rows index i. Captions count from
	/// view.Items.Count + 1, so they number only the entries actually added. When skipShort is
	/// true, items below the saved minimum length are left out.
	/// </summary>
	public void FillListViewDetailed(ListView view, bool skipShort)
	{
		ReadItems();
		string separator = StringResolver.Resolve(963747113);
		view.Items.Clear();
		for (int i = 0; i < Rows.GetRowCount(); i++)
		{
			string row = Rows.GetValue(i);
			string kind = TextUtil.GetField(1, row, separator);
			string text = TextUtil.GetField(2, row, separator);
			int group = TextUtil.ToInt(TextUtil.GetField(3, row, separator), 0);
			int section = TextUtil.ToInt(TextUtil.GetField(4, row, separator), 0);
			string duration = TextUtil.GetField(5, row, separator);
			if (kind != StringResolver.Resolve(963745166))
			{
				continue;
			}
			if (!skipShort)
			{
				string caption = string.Format(StringResolver.Resolve(963745255), MainForm4.Translate(25001), view.Items.Count + 1);
				ListViewItem item = view.Items.Add(caption);
				item.SubItems.Add(duration);
				item.SubItems.Add(string.Format(StringResolver.Resolve(963745269), group, section, text, i));
				item.Checked = true;
			}
			else
			{
				// Reads two characters each at positions 1, 4 and 7 as hours, minutes and seconds,
				// with any non-numeric part counting as 0. For example, parts 01, 02 and 03 give
				// 3600 + 120 + 3 = 3723 seconds.
				int seconds = TextUtil.ToInt(TextUtil.Mid(duration, 1, 2), 0) * 3600
					+ TextUtil.ToInt(TextUtil.Mid(duration, 4, 2), 0) * 60
					+ TextUtil.ToInt(TextUtil.Mid(duration, 7, 2), 0);
				// Items exactly at the minimum length are kept.
				if (seconds >= MainForm4.Saves.GetMinimumLength())
				{
					string caption = string.Format(StringResolver.Resolve(963745255), MainForm4.Strings.Get(25001), view.Items.Count + 1);
					ListViewItem item = view.Items.Add(caption);
					item.SubItems.Add(duration);
					item.SubItems.Add(string.Format(StringResolver.Resolve(963745269), group, section, text, i));
					item.Checked = true;
				}
			}
		}
	}

	/// <summary>
	/// Refreshes Rows and adds one entry per item-kind row, formatted from its group, section and
	/// text.
	/// </summary>
	public void FillStringList(CellList list)
	{
		ReadItems();
		string separator = StringResolver.Resolve(963747113);
		list.Clear();
		for (int i = 0; i < Rows.GetRowCount(); i++)
		{
			string row = Rows.GetValue(i);
			string kind = TextUtil.GetField(1, row, separator);
			string text = TextUtil.GetField(2, row, separator);
			int group = TextUtil.ToInt(TextUtil.GetField(3, row, separator), 0);
			int section = TextUtil.ToInt(TextUtil.GetField(4, row, separator), 0);
			if (kind == StringResolver.Resolve(963745166))
			{
				list.Add(string.Format(StringResolver.Resolve(963745219), group, section, text));
			}
		}
	}

	/// <summary>
	/// Fills primary with one numbered entry per title row for key, checked unless field 3 is 0; a
	/// missing or non-numeric field gives -1 and so counts as checked. Setting SelectedIndex to 0
	/// raises the list's selection-changed event; with no titles, secondary is cleared directly.
	/// </summary>
	public void LoadCheckLists(CheckedListBox primary, CheckedListBox secondary, string key)
	{
		string separator = StringResolver.Resolve(963747113);
		MainForm4.Log.Log(StringResolver.Resolve(963744813));
		primary.Items.Clear();
		// Raised before the fill and lowered after it, so WriteFlag skips the checks set here.
		IsSuppressed = true;
		Query.ClearParameters();
		Query.AddParameter(key);
		Query.SelectTitles();
		MainForm4.Log.Log(StringResolver.Resolve(963744777));
		for (int i = 0; i < Query.RowCount(); i++)
		{
			int state = TextUtil.ToInt(TextUtil.GetField(3, Query.GetRow(i), separator), -1);
			primary.Items.Add(string.Format(StringResolver.Resolve(963745255), MainForm4.Strings.Get(41), i + 1));
			primary.SetItemChecked(primary.Items.Count - 1, state != 0);
		}
		if (primary.Items.Count > 0)
		{
			MainForm4.Log.Log(StringResolver.Resolve(963744864));
			primary.SelectedIndex = 0;
		}
		else
		{
			secondary.Items.Clear();
		}
		IsSuppressed = false;
		MainForm4.Log.Log(StringResolver.Resolve(963744856));
		// This replaces the title rows held by Query, so later reads of Query see the priority
		// result.
		Query.LoadPriority();
		string line = Query.GetItem(0);
		string value = TextUtil.GetField(1, line);
		Priority = TextUtil.ToInt(value, 1);
	}

	/// <summary>
	/// Runs the title query for key without touching any list, leaving its rows in Query for later
	/// reads.
	/// </summary>
	public void PrepareQuery(string key)
	{
		Query.ClearParameters();
		Query.AddParameter(key);
		Query.SelectTitles();
	}

	/// <summary>
	/// Loads the tracks for primary's selected index, passed as decimal text, and lists them
	/// numbered and checked the same way as the titles. Returns with secondary empty when primary
	/// has no items; with no selection the index is -1 and "-1" is passed.
	/// </summary>
	public void FillSecondaryList(CheckedListBox primary, CheckedListBox secondary)
	{
		secondary.Items.Clear();
		if (primary.Items.Count <= 0)
		{
			return;
		}
		string separator = StringResolver.Resolve(963747113);
		IsSelecting = true;
		int index = primary.SelectedIndex;
		Query.ClearParameters();
		Query.AddParameter(index.ToString());
		Query.SelectTracks();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			int state = TextUtil.ToInt(TextUtil.GetField(3, Query.GetRow(i), separator), -1);
			secondary.Items.Add(string.Format(StringResolver.Resolve(963745255), MainForm4.Strings.Get(39), i + 1));
			secondary.SetItemChecked(secondary.Items.Count - 1, state != 0);
		}
		if (secondary.Items.Count > 0)
		{
			secondary.SelectedIndex = 0;
		}
		IsSelecting = false;
	}

	/// <summary>
	/// Each file row supplies name, size and state fields; the item is checked unless state is 0,
	/// and a missing state gives -1 and so counts as checked.
	/// </summary>
	public void FillListItems(ListView view)
	{
		string separator = StringResolver.Resolve(963747113);
		view.Items.Clear();
		Query.LoadFiles();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			string row = Query.GetRow(i);
			string name = TextUtil.GetField(1, row, separator);
			string size = TextUtil.GetField(2, row, separator);
			int state = TextUtil.ToInt(TextUtil.GetField(3, row, separator), -1);
			ListViewItem item = view.Items.Add(name);
			item.Checked = state != 0;
			item.SubItems.Add(string.Format(StringResolver.Resolve(963744948), size));
		}
	}

	/// <summary>
	/// Builds full paths by joining each file name to the directory of SelectedKey.
	/// </summary>
	public void FillStringValues(CellList list)
	{
		string separator = StringResolver.Resolve(963747113);
		list.Clear();
		Query.LoadFiles();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			string name = TextUtil.GetField(1, Query.GetRow(i), separator);
			list.Add(TextUtil.Combine(TextUtil.GetDirectory(GetCurrentKey()), name));
		}
	}

	/// <summary>
	/// Does nothing while either fill guard is raised. The normalized kind is matched against three
	/// names, and each match writes to its own table name through WriteFlagRow; a kind matching
	/// none writes nothing.
	/// </summary>
	public void WriteFlag(string kind, int index, bool enabled)
	{
		if (IsSuppressed)
		{
			return;
		}
		if (IsSelecting)
		{
			return;
		}
		string type = TextUtil.Normalize(kind);
		if (type == StringResolver.Resolve(963744907))
		{
			WriteFlagRow(StringResolver.Resolve(963745007), index, enabled);
		}
		if (type == StringResolver.Resolve(963744989))
		{
			WriteFlagRow(StringResolver.Resolve(963745572), index, enabled);
		}
		if (type == StringResolver.Resolve(963745551))
		{
			WriteFlagRow(StringResolver.Resolve(963745558), index, enabled);
		}
	}

	/// <summary>
	/// Parameters go in a fixed order: table, then the formatted index, then one of two resolved
	/// strings for enabled or disabled. UpdateFlag runs after all three are added.
	/// </summary>
	private void WriteFlagRow(string table, int index, bool enabled)
	{
		Query.ClearParameters();
		Query.AddParameter(table);
		Query.AddParameter(string.Format(StringResolver.Resolve(963745011), index));
		if (enabled)
		{
			Query.AddParameter(StringResolver.Resolve(963747261));
		}
		else
		{
			Query.AddParameter(StringResolver.Resolve(963744965));
		}
		Query.UpdateFlag();
	}

	public string ReadValue(int index)
	{
		return Query.GetField(index, Separator);
	}

	public void MoveTo(int index)
	{
		Query.Seek(index);
	}

	/// <summary>
	/// Shows a progress window and pumps messages with Application.DoEvents until its IsRunning
	/// turns false, blocking the caller while the UI keeps responding. Exceptions from Finish or
	/// Dispose are swallowed, and the method always returns true.
	/// </summary>
	public bool ShowProgress(string text)
	{
		// Cleared first, so a code left over from an earlier run does not raise a message.
		ResultCode = 0;
		ProgressForm2 progress = new ProgressForm2();
		progress.Prepare();
		progress.Prepare(text);
		progress.Show();
		while (progress.IsRunning)
		{
			Application.DoEvents();
			if (ResultCode != 0)
			{
				ResultCode = 0;
				MessageBox.Show(StringResolver.Resolve(963745657));
			}
		}
		try
		{
			progress.Finish();
			progress.Dispose();
		}
		catch
		{
		}
		return true;
	}

	public void CommitChanges()
	{
		Query.Commit();
	}

	/// <summary>
	/// Any non-zero code makes a running ShowProgress loop show one message.
	/// </summary>
	public void SetResultCode(int code)
	{
		ResultCode = code;
	}

	/// <summary>
	/// Caches the settings rows in Selected, then adds each name, checked when its second field is
	/// non-zero; a non-numeric field counts as 0, which leaves it unchecked. Using i in
	/// SetItemChecked works because the list was just cleared, so item i is row i.
	/// </summary>
	public void LoadSettingsList(CheckedListBox list)
	{
		string separator = StringResolver.Resolve(963747113);
		Query.LoadSettings();
		Selected.Clear();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			Selected.Add(Query.GetItem(i));
		}
		list.Items.Clear();
		for (int i = 0; i < Selected.GetCount(); i++)
		{
			string line = Selected.GetItem(i);
			string name = TextUtil.GetField(1, line, separator);
			int state = TextUtil.ToInt(TextUtil.GetField(2, line, separator), 0);
			list.Items.Add(name);
			list.SetItemChecked(i, state != 0);
		}
	}

	/// <summary>
	/// Same as LoadSettingsList but targets a ListView, and it also logs each raw row.
	/// </summary>
	public void LoadSettingsView(ListView view)
	{
		string separator = StringResolver.Resolve(963747113);
		Query.LoadSettings();
		Selected.Clear();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			MainForm4.Log.Log(Query.GetItem(i));
			Selected.Add(Query.GetItem(i));
		}
		view.Items.Clear();
		for (int i = 0; i < Selected.GetCount(); i++)
		{
			string line = Selected.GetItem(i);
			string name = TextUtil.GetField(1, line, separator);
			int state = TextUtil.ToInt(TextUtil.GetField(2, line, separator), 0);
			ListViewItem item = view.Items.Add(name);
			item.Checked = state != 0;
		}
	}

	/// <summary>
	/// Logs and caches the raw settings rows in Selected, then keeps only each row's name field.
	/// </summary>
	public void LoadSettingsValues(CellList list)
	{
		string separator = StringResolver.Resolve(963747113);
		Query.LoadSettings();
		Selected.Clear();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			MainForm4.Log.Log(Query.GetItem(i));
			Selected.Add(Query.GetItem(i));
		}
		list.Clear();
		for (int i = 0; i < Selected.GetCount(); i++)
		{
			string line = Selected.GetItem(i);
			list.Add(TextUtil.GetField(1, line, separator));
		}
	}

	/// <summary>
	/// Replaces the shared Options list with the current option rows.
	/// </summary>
	public void LoadOptions()
	{
		Query.LoadOptions();
		Options.Clear();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			Options.Add(Query.GetItem(i));
		}
	}

	public void FillComboBox(ComboBox box)
	{
		string separator = StringResolver.Resolve(963747113);
		Query.LoadChoices();
		box.Items.Clear();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			string line = Query.GetItem(i);
			box.Items.Add(TextUtil.GetField(1, line, separator));
		}
	}

	/// <summary>
	/// Reloads Options on every call before returning the item at index.
	/// </summary>
	public string GetOption(int index)
	{
		LoadOptions();
		return Options.GetItem(index);
	}

	/// <summary>
	/// Parameters are section, then name, then one of the same two resolved flag strings that
	/// WriteFlagRow uses.
	/// </summary>
	public void WriteOption(string section, string name, bool value)
	{
		Query.ClearParameters();
		Query.AddParameter(section);
		Query.AddParameter(name);
		if (value)
		{
			Query.AddParameter(StringResolver.Resolve(963747261));
		}
		else
		{
			Query.AddParameter(StringResolver.Resolve(963744965));
		}
		Query.SaveOption();
	}

	/// <summary>
	/// Same as WriteOption, but the value is passed as decimal text.
	/// </summary>
	public void WriteNumericOption(string section, string name, int value)
	{
		Query.ClearParameters();
		Query.AddParameter(section);
		Query.AddParameter(name);
		Query.AddParameter(value.ToString());
		Query.SaveOption();
	}

	public void StartTransaction()
	{
		Query.BeginTransaction();
	}

	public void EndTransaction()
	{
		Query.EndTransaction();
	}

	/// <summary>
	/// Keeps only output files that exist and have a non-zero size; zero-byte files are dropped.
	/// </summary>
	public void CollectExistingFiles()
	{
		MainForm4.Log.Log(StringResolver.Resolve(963745605));
		Query.LoadOutputFiles();
		MainForm4.Log.Log(StringResolver.Resolve(963745616));
		Paths.Clear();
		for (int i = 0; i < Query.RowCount(); i++)
		{
			string file = Query.GetItem(i);
			if (File.Exists(file) && TextUtil.GetFileSize(file) > 0L)
			{
				Paths.Add(file);
			}
		}
		MainForm4.Log.Log(StringResolver.Resolve(963745727));
	}

	public string GetBasePath()
	{
		return basePath;
	}

	/// <summary>
	/// A non-empty path yields its directory, normalized; an empty path clears basePath.
	/// </summary>
	public void SetBasePath(string path)
	{
		if (path != string.Empty)
		{
			string folder = TextUtil.GetDirectory(path);
			basePath = TextUtil.Normalize(folder);
			return;
		}
		basePath = string.Empty;
	}

	public string GetCurrentKey()
	{
		return SelectedKey;
	}

	/// <summary>
	/// Sets basePath from key before storing the key, so the two stay in step.
	/// </summary>
	public void SetCurrentKey(string key)
	{
		SetBasePath(key);
		SelectedKey = key;
	}

	public string GetFirstKey()
	{
		Query.LoadFirst();
		return Query.GetItem(0);
	}

	/// <summary>
	/// Each overload adds one parameter built from a shared template, with the name normalized; the
	/// bool overload puts one of two resolved strings in place of the value.
	/// </summary>
	private void AddAssignment(string name, string value)
	{
		Query.AddParameter(string.Format(StringResolver.Resolve(963745674), TextUtil.Normalize(name), value));
	}

	private void AddAssignment(string name, int value)
	{
		Query.AddParameter(string.Format(StringResolver.Resolve(963745674), TextUtil.Normalize(name), value));
	}

	private void AddAssignment(string name, bool value)
	{
		string text;
		if (value)
		{
			text = StringResolver.Resolve(963745688);
		}
		else
		{
			text = StringResolver.Resolve(963745773);
		}
		Query.AddParameter(string.Format(StringResolver.Resolve(963745674), TextUtil.Normalize(name), text));
	}

	/// <summary>
	/// Marks the session ready, adds the index, title, group and section values under four resolved
	/// names, then executes against handle.
	/// </summary>
	public void UpdateRecord(IntPtr handle, int index, string title, int group, int section)
	{
		IsReady = true;
		Query.ClearParameters();
		AddAssignment(StringResolver.Resolve(963745761), index);
		AddAssignment(StringResolver.Resolve(963745787), title);
		AddAssignment(StringResolver.Resolve(963745733), group);
		AddAssignment(StringResolver.Resolve(963745753), section);
		Query.Execute(handle);
	}

	public void SelectRow(int row)
	{
		Query.ClearParameters();
		Query.SelectRow(row);
	}

	/// <summary>
	/// Passes amount through TextUtil.FormatNumber with 0, fills the same template WriteFlagRow
	/// uses for its index, then saves it.
	/// </summary>
	public void AddAmount(double amount)
	{
		Query.ClearParameters();
		Query.AddParameter(string.Format(StringResolver.Resolve(963745011), TextUtil.FormatNumber(amount, 0)));
		Query.SaveAmount();
	}

	/// <summary>
	/// Clears ResultCode and resets the runner.
	/// </summary>
	public void ClearResult()
	{
		ResultCode = 0;
		Query.Reset();
	}
}
