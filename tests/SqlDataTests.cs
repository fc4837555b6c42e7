/*
 * Exercises sqlData on the per-test copy of the data file. The tests cover opening by "~/" path
 * and by the global data source, reading rows, named parameters, non-query, scalar and run-once
 * execution, the rewriting of placeholders, error reporting, and the dataset wrapper.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using OffApplication;
using RunTime;
using Xunit;

/// <summary>
/// RunTime 的 sqlData，在数据文件的副本上
/// </summary>
public class SqlDataTests : UI {
	[Fact]
	public void ConnectsThroughTildeAndTheGlobalDataSource() {
		// A second copy in the startup folder is what "~/" resolves to; the finally block deletes
		// it.
		string there = Path.Combine(Application.StartupPath, Path.GetFileName(file));
		File.Copy(file, there);
		try {
			Assert.True(new sqlData("~/" + Path.GetFileName(file)).Open());
			// The parameterless constructor takes the global source; emptying judge there and then
			// switching to the test's own file still finds three rows, so the two are separate
			// files.
			sqlData.GlobalDataSource = "~/" + Path.GetFileName(file);
			sqlData g = new sqlData();
			Assert.Equal(3L, g.ExecuteFirst("SELECT count(*) FROM judge"));
			g.ExecuteNone("DELETE FROM judge");
			g.DataSource = file;
			Assert.Equal(3L, g.ExecuteFirst("SELECT count(*) FROM judge"));
			g.Close();
		} finally {
			File.Delete(there);
		}
	}

	[Fact]
	public void QueryIsReadRowByRow() {
		sqlData sq = new sqlData(file);
		sq.Execute("SELECT pid,AC FROM hdu");
		Assert.False(sq.EOF);
		int sum = 0;
		while (sq.DataReader.Read())
			sum += (int)sq.DataReader["AC"];
		Assert.Equal(195, sum);
	}

	[Fact]
	public void NamedParametersAreBoundRemovedAndCleared() {
		sqlData sq = new sqlData(file);
		sq.Sql = "SELECT @s,@i,@b,@d,@v,typeof(@t)";
		sq.Add("s", "文字");
		sq.Add("i", 7);
		sq.Add("b", true);
		sq.Add("d", new DateTime(2000, 1, 1));
		// Setting a name through the indexer a second time replaces its value rather than adding a
		// parameter.
		sq["v"] = "a";
		sq["v"] = "b";
		// The Int type binds the string "5" as an integer, which SQL's typeof reports.
		sq.Add("t", "5", sqlData.Type.Int);
		Assert.Equal("b", sq["v"]);
		sq.Execute();
		sq.DataReader.Read();
		Assert.Equal("文字", sq.DataReader[0]);
		Assert.Equal(7L, sq.DataReader[1]);
		Assert.Equal(1L, sq.DataReader[2]);
		// A DateTime comes back as its OLE Automation day number, a double.
		Assert.Equal(36526.0, sq.DataReader[3]);
		Assert.Equal("b", sq.DataReader[4]);
		Assert.Equal("integer", sq.DataReader[5]);
		sq.Remove("v");
		Assert.False(sq.Command.Parameters.Contains("@v"));
		sq.Clear();
		Assert.False(sq.Command.Parameters.Contains("@s"));
	}

	[Fact]
	public void NonQueryScalarAndRunOnce() {
		sqlData sq = new sqlData(file);
		// Four hdu rows gain one AC each, so the sum goes from 195 to 199.
		Assert.Equal(4, sq.ExecuteNone("UPDATE hdu SET AC=AC+1"));
		Assert.Equal(199L, sq.ExecuteFirst("SELECT sum(AC) FROM hdu"));
		Assert.Equal(1, sq.ExecuteForOnce("DELETE FROM hdu WHERE pid=1000"));
		// ExecuteForOnce closes the connection after running, leaving State at 0.
		Assert.Equal(0, sq.State);
		sq.Sql = "DELETE FROM hdu WHERE pid=@pid";
		sq.Add("pid", 1001);
		Assert.Equal(1, sq.ExecuteForOnce());
		// The connection must be reopened after ExecuteForOnce; two of the four rows are left.
		sq.Open();
		Assert.Equal(2L, sq.ExecuteFirst("SELECT count(*) FROM hdu"));
	}

	[Fact]
	public void TableAndRowsPlaceholdersAreReplaced() {
		sqlData sq = new sqlData(file);
		// SQLTable replaces [TABLE] and SQLRows replaces ROWS in the text before it runs; column 3
		// is then AC.
		sq.SQLTable = "poj";
		sq.SQLRows = "pid,ptitle,pbody,AC,SM";
		try {
			Assert.Equal("括号匹配", sq.ExecuteFirst("SELECT ptitle FROM [TABLE] WHERE pid=1002"));
			sq.Execute("SELECT ROWS FROM [TABLE] WHERE pid=1002");
			sq.DataReader.Read();
			Assert.Equal(60, sq.DataReader[3]);
		} finally {
			sq.SQLTable = null;
		}
	}

	[Fact]
	public void FormatDateRewritesNamesAndNow() {
		sqlData sq = new sqlData(file);
		sq.Sql = "SELECT * FROM t WHERE d<{day} AND e<{NOW}";
		// FormatDate only rewrites the text: the named field gets # marks and {NOW} becomes
		// CDate(Now()).
		sq.FormatDate("day");
		Assert.Equal("SELECT * FROM t WHERE d<#day# AND e<CDate(Now())", sq.Sql);
	}

	[Fact]
	public void ErrorsAreKeptRaisedAndCleared() {
		Exception raised = null;
		// Opening a missing file returns false and reports the FileNotFoundException through
		// ErrorEvent.
		sqlData sq = new sqlData(file + ".none");
		sq.ErrorEvent += delegate(object sender, Exception error) { raised = error; };
		Assert.False(sq.Open());
		Assert.IsType<FileNotFoundException>(raised);
		sq = new sqlData(file);
		sq.ErrorEvent += delegate(object sender, Exception error) { raised = error; };
		// A failed statement returns -1 and keeps the exception, the same object the event
		// carried.
		Assert.Equal(-1, sq.ExecuteNone("DELETE FROM nosuch"));
		Assert.True(sq.IsError);
		Assert.Same(sq.Error, raised);
		// ClearError raises the event again with null.
		sq.ClearError();
		Assert.False(sq.IsError);
		Assert.Null(raised);
	}

	[Fact]
	public void RecordDataSetFillsAndUpdatesWithAutoCommands() {
		sqlData sq = new sqlData(file);
		sq.Open();
		// CreateDataSet must come before DataSet is used.
		sq.CreateDataSet();
		sq.DataSet.SelectCommand = "SELECT pid,ptitle,pbody,AC,SM FROM zoj";
		DataSet ds = new DataSet();
		sq.DataSet.Fill(ds, "zoj");
		ds.Tables["zoj"].Rows.Add(1004, "新题", "", 0, 0);
		ds.Tables["zoj"].Rows[0]["ptitle"] = "改过的题";
		// AutoCommand derives insert and update commands from the select, so Update writes both
		// the new row 1004 and the renamed 1001.
		sq.DataSet.AutoCommand();
		sq.DataSet.Update(ds.Tables["zoj"]);
		Assert.Equal(4L, sq.ExecuteFirst("SELECT count(*) FROM zoj"));
		Assert.Equal("改过的题", sq.ExecuteFirst("SELECT ptitle FROM zoj WHERE pid=1001"));
		sq.DataSet.FillTable("judge", "name");
		Assert.Equal(3, sq.DataSet.DataSet.Tables["judge"].Rows.Count);
	}
}
