/*
 * Wraps an OLE DB connection that uses the Jet provider, together with one reusable command: it
 * builds connection strings from a file path (with "~" replaced by the application startup folder)
 * or from static global settings, opens and closes the connection, sets SQL text and "@"-named
 * parameters, and runs the command as a reader, a scalar or a non-query. Exceptions from opening
 * and executing are caught and stored in Error, which raises ErrorEvent, and the method returns
 * false, null or -1 instead. When SQLFormat is on, placeholder tokens in SQL are replaced by the
 * static SQLTable and SQLRows values. The nested RecordDataSet derives from the class and wraps an
 * OleDbDataAdapter with a command builder to fill and update a DataSet. The usual order is
 * construct, Open (or let OnCommand open it), set Sql and parameters, Execute, then Close.
 */
using System;
using System.Windows.Forms;
namespace RunTime{
　　public class sqlData{
public const string XType = "OleDb";
/// <summary>
/// The static pair is shared by every instance and read only by the parameterless constructor; the
/// instance pair holds this object's own path and connection string.
/// </summary>
private string _connstring,_datasource;private Exception _error;private static string __connstring,__datasource;
/// <summary>
/// These are static, so setting SQLTable or SQLRows on one instance changes what Format substitutes
/// for every instance, while the SQLFormat flag stays per instance.
/// </summary>
protected static string _sqltable,_sqlrows;
public System.Data.OleDb.OleDbDataReader DataReader;
public System.Data.OleDb.OleDbConnection Connection;
public System.Data.OleDb.OleDbCommand Command;
public RecordDataSet DataSet;
/// <summary>
/// Message for the exception that OnCommand stores when it cannot open a connection.
/// </summary>
public static string CommandN="连接过多";
//全局数据库
public static string GlobalDataSource{
get{ return __datasource;}
// A value without ';' is treated as a file path and wrapped in a Jet provider string, and a value
// containing ';' is used as the whole connection string; for example "~\data.mdb" becomes the
// startup folder followed by "\data.mdb".
set{ __datasource=value.Replace("~",Application.StartupPath);
if(!__datasource.Contains(";"))
__connstring="provider=Microsoft.Jet.OLEDB.4.0;data source="+__datasource;
else __connstring=__datasource;
}
}
//全局数据库字符串
public static string GlobalConnectionString{
// Both statics receive the same full string, so GlobalDataSource afterwards returns the connection
// string rather than a path.
get{return __connstring;} set{ __connstring=__datasource=value;}}
//回调函数回调后会自动设置本属性
public Exception Error{
get{return _error;}
// Handlers run synchronously on every assignment, including the null assigned by ClearError.
set{ _error=value; if(_errorevent!=null) _errorevent(this,_error);}
}
public delegate void ErrorDelegateEvent(object Sender,Exception Error);
//发生错误后的回调事件
public event ErrorDelegateEvent ErrorEvent{
add{ _errorevent+=value;}
remove{ _errorevent-=value;}
}
private ErrorDelegateEvent _errorevent;
//用于SQL兼容
public bool SQLFormat=false;
//默认用[TABLE]表示用SQL内建表的列，而ROWS则默认表示列;用户也可以用其他符号代替，并设置对应的属性SQLTableName，SQLRowsName替换
public string SQLTableName="[TABLE]",SQLRowsName="ROWS";
///<summary>数据库的连接文件地址</summary>
public sqlData(string dataSource){
// The connection is created here but not opened; Open or OnCommand must open it.
_datasource=ServerPath(dataSource);
_connstring="provider=Microsoft.Jet.OLEDB.4.0;data source="+_datasource;
Connection=new System.Data.OleDb.OleDbConnection(_connstring);
}///<summary>数据库地址转换</summary>
private string ServerPath(string FilePath){
if(FilePath.Contains("~")) return FilePath.Replace("~",Application.StartupPath);
else return FilePath;
}///<summary>构建函数.不指定数据源，使用程序已有的全局连接</summary>
/// <summary>
/// With no global connection string, the connection gets an empty connection string and Open
/// returns false until SetString or DataSource supplies one.
/// </summary>
public sqlData(){_datasource="[U]";
_connstring="provider=Microsoft.Jet.OLEDB.4.0;data source="+_datasource;
// The global strings are copied when the instance is built, so later changes to the globals do not
// reach existing instances.
if(__connstring!=null){_datasource=__datasource; Connection=new System.Data.OleDb.OleDbConnection(_connstring=__connstring);}
else Connection=new System.Data.OleDb.OleDbConnection();
}
//数据库的连接文件地址，用户名和密码
public sqlData(string dataSource,string username,string psd){
_datasource=ServerPath(dataSource);
_connstring="provider=Microsoft.Jet.OLEDB.4.0;data source="+_datasource+";User ID="+username+";Password="+psd;
Connection=new System.Data.OleDb.OleDbConnection(_connstring);
}
//关闭连接，重置变量为null
~sqlData(){
DataReader=null;
Connection=null;
}
public string DataSource{
get{return _datasource;}
set{
// Only the old path text inside the connection string is swapped, so user or password parts stay;
// for example, with the old path "a.mdb" and the new value "~\b.mdb", "a.mdb" becomes the startup
// folder followed by "\b.mdb", and the connection is then closed and reopened.
string s=ServerPath(value); _connstring=_connstring.Replace(_datasource,s);
_datasource=s;
Close(); Connection.ConnectionString=_connstring; Open();}
}
public int State{
get{return (int)(Connection.State);}
///<summary>1=System.Data.ConnectionState.Open;0=System.Data.ConnectionState.Closed</summary>
set{switch(value){case 1: Open(); break;
case 0: Close();break;}}
}
public void SetString(string datasource,string username,string psd){
datasource=ServerPath(datasource);
_connstring="provider=Microsoft.Jet.OLEDB.4.0;data source="+datasource+";User ID="+username+";Password="+psd;
_datasource=datasource;
// Any failure to reopen is reported only through Error, not through a return value.
Close() ; Connection.ConnectionString=_connstring ; Open();}
public void SetString(string datasource,string psd){
datasource=ServerPath(datasource);
// This form uses the Jet database password rather than a user ID and password.
_connstring="provider=Microsoft.Jet.OLEDB.4.0;data source="+datasource+";Jet OLEDB:Database password="+psd+";";
_datasource=datasource;
Close() ; Connection.ConnectionString=_connstring ; Open();
}//OLEDB的加密方式
/// <summary>连接数据库</summary>
public bool Open(){
// Nothing happens when the connection is not Closed, and the method still returns true; the
// command is created only once and then reused, so its parameters survive later opens.
if(Connection.State==System.Data.ConnectionState.Closed){
try{
Connection.Open();}
catch(Exception ex){Error=ex;return false;}
if(Command==null) Command=Connection.CreateCommand();}return true;}
//以显示方式的SQL命令打开
public bool Open(string sqlcon){
if(Connection.State==System.Data.ConnectionState.Closed){
try{Connection.Open();}catch(Exception ex){Error=ex; return false;}
// The command is replaced, and its parameters dropped, only when the connection was closed; if it
// is already open, sqlcon is ignored.
Command=new System.Data.OleDb.OleDbCommand(sqlcon,Connection);}
return true;
}
//关闭数据库
public void Close(){
// The reader is closed first because an open reader keeps the connection busy.
if(DataReader!=null)
DataReader.Close();
if(Connection.State==System.Data.ConnectionState.Open)
Connection.Close();}
//指令状态
public bool OnCommand{
get{
// This is the gate used by Sql, the indexer, Add and the string Execute overloads: it opens the
// connection lazily when no command exists, and after a failed open it replaces the Open error
// with the CommandN exception.
if(Command==null){
bool b=Open();
if(!b)
Error=new Exception(CommandN);//没有指令
return b;}
return true;
}
}
///<summary>RecordDataSet行集构造方法1</summary>
public void CreateDataSet()
{
// The adapter gets an empty select command on this connection, and no format settings are copied.
DataSet=new RecordDataSet(Connection);}
//RecordDataSet行集构造方法2
public void CreateDataSet(string s){
// Command must already exist (after Open), because its connection is used; assigning SQLTable on
// the new object also turns its SQLFormat on.
DataSet=new RecordDataSet(Command,s);
DataSet.SQLFormat=SQLFormat;
DataSet.SQLRows=SQLRows;
DataSet.SQLTableName=SQLTableName;
DataSet.SQLRowsName=SQLRowsName;
DataSet.SQLTable=SQLTable;
}
///<summary>查询语句SQL</summary>
public string Sql{
get{
return Command.CommandText;}
set{
if(!OnCommand) return;
// Setting Sql clears all parameters, so parameters must be added after the SQL text.
Clear();
if(SQLFormat)
Command.CommandText=Format(value);
else Command.CommandText=value;
}
}//通过名字获得赋值
public string this[string index]{
get{
// The name is prefixed with "@"; the getter throws if the parameter is missing or its value is
// null.
string s="@"+index;
return Command.Parameters[s].Value.ToString();
}set{
if(!OnCommand) return;
string s="@"+index;
// An existing parameter keeps its type and only gets the new value; a missing one is added as
// VarChar.
if(Command.Parameters.Contains(s)) Command.Parameters[s].Value=value;
else{
Command.Parameters.Add(s,System.Data.OleDb.OleDbType.VarChar);
Command.Parameters[s].Value=value;}
}
}///<summary>针对DateTime的，以后不够用就以方法【Add】重载继续添加新的</summary>
public void Add(string index,DateTime f){
if(!OnCommand) return;
Command.Parameters.AddWithValue("@"+index,System.Data.OleDb.OleDbType.DBTimeStamp);
// The DateTime is stored as an OLE Automation date, a double whose fraction is the time of day, so
// noon gives .5.
Command.Parameters["@"+index].Value=f.ToOADate();
}
///<summary>重写类型Add方法，以处理int类型</summary>
public void Add(string index,int f){
if(!OnCommand) return;
Command.Parameters.AddWithValue("@"+index,System.Data.OleDb.OleDbType.UnsignedInt);
Command.Parameters["@"+index].Value=f;
}
///<summary>重写类型Add方法，以处理bool类型</summary>
public void Add(string index,bool f){
if(!OnCommand) return;
Command.Parameters.AddWithValue("@"+index,System.Data.OleDb.OleDbType.Boolean);
Command.Parameters["@"+index].Value=f;
}
///<summary>移除指定的参数</summary>
public void Remove(string index){
if(!OnCommand) return;
try{
// Removing a name that is not present throws, and the exception is stored in Error.
Command.Parameters.RemoveAt("@"+index);
}catch(Exception ex){Error=ex;}
}
///<summary>清除当前所有的指令参数</summary>
public void Clear(){
// Unlike Add, this does not go through OnCommand and throws if no command exists yet.
Command.Parameters.Clear();}//清除当前所有的指令参数
///<summary>通用的键值赋予方法</summary>
public void Add(string index,string f){
if(!OnCommand) return;
Command.Parameters.AddWithValue("@"+index,System.Data.OleDb.OleDbType.VarChar);
Command.Parameters["@"+index].Value=f;
}
///<summary>本方法以sqlData.Type枚举作为值的类型</summary>
public void Add(string index,Object f,Type type){
if(!OnCommand) return;
// Each enum number is cast straight to OleDbType, so for example Type.Int (3) becomes
// OleDbType.Integer (3).
Command.Parameters.Add("@"+index,(System.Data.OleDb.OleDbType)type);
Command.Parameters["@"+index].Value=f;}
///<summary>本方法重载处理以OleDb类型给出的参数</summary>
public void Add(string index,Object f,System.Data.OleDb.OleDbType type){
if(!OnCommand) return;
Command.Parameters.Add("@"+index,type);
Command.Parameters["@"+index].Value=f;
}
/// <summary>
/// Empty and Null share the value 0.
/// </summary>
public enum Type{String=201,Bool=11,Chars=200,Int=3,LongInt=21,Double=5,ShortInt=2,Float=4,Byte=205,Char=129,WChar=203,Time=135,ShortTime=134,Date=133,Empty=0,Null=0,Sign=16,Object=12,Number=131,Filetime=64,Guid=72,Error=10,Currency=6}
///<summary>执行命令，注意，DataReader会关闭上个命令对应的数据流</summary>
public System.Data.OleDb.OleDbDataReader Execute(){
// The previous reader is closed before a new one is opened; on failure DataReader becomes null and
// Error is set.
ReaderClose();
try{DataReader=Command.ExecuteReader();}
catch(Exception ex){DataReader=null;Error=ex;}
return DataReader;
}//Open()之后可以直接调用Execute()
///<summary>将{名字}替换为日期格式#名字#，{NOW}替换为当前时间</summary>
public void FormatDate(string na){
// Acts on the current CommandText, so call it after setting Sql; for example "d > {d}" becomes "d
// > #d#".
Command.CommandText=Command.CommandText.Replace("{"+na+"}","#"+na+"#").Replace("{NOW}","CDate(Now())");
}//Replace用来测试{名字}，@名字
///<summary>关闭记录流</summary>
public void ReaderClose(){
if(DataReader!=null)
DataReader.Close();}
///<summary>关闭行集</summary>
public void DataAdaperClose(){
if(DataSet!=null)
DataSet=null;}
///<summary>是否已读取完毕</summary>
public bool EOF{
get{
if(DataReader==null) return true;
// Depends only on HasRows, so it stays false after Read has gone through every row.
return !DataReader.HasRows;
}
}///<summary>返回一个值</summary>
public Object ExecuteFirst(){
try{
// The boxed -1 returned on error cannot be told apart from a real -1 without checking IsError.
return Command.ExecuteScalar();}
catch(Exception ex){Error=ex;return -1;}//捕获错误
}
///<summary>读取Error，该属性只读</summary>
public bool IsError{get{return !(_error==null);}}
///<summary>设置Error状态为正常</summary>
public void ClearError(){Error=null;}
///<summary>执行后无返回的指令，返回影响行，出错返回-1</summary>
public int ExecuteForOnce(){Open();
// The connection is closed afterwards even if it was open before the call.
int su=ExecuteNone();
Close(); return su;}
///<summary>执行后无返回的指令</summary>
public int ExecuteNone(){
try{
return Command.ExecuteNonQuery();
}catch(Exception ex){Error=ex;return -1;}//捕获错误
}
///<summary>以SQL带键值的方式打开本数据库，以显示方式的SQL命令打开</summary>
public Object ExecuteFirst(string sqlcon){
// Formatting happens before the command check, and null is returned when no command can be made.
if(SQLFormat)
sqlcon=Format(sqlcon);
if(!OnCommand) return null;
Command.CommandText=sqlcon;
return ExecuteFirst();
}
//以SQL带键值的方式打开本数据库
public System.Data.OleDb.OleDbDataReader Execute(string sqlcon){
if(SQLFormat)
sqlcon=Format(sqlcon);
// When no command can be made, whatever reader the field still holds is returned.
if(!OnCommand) return DataReader;
Command.CommandText=sqlcon;
return Execute();
}
///<summary>执行SQL语句（显示命名符）的指令,返回值是影响行数</summary>
public int ExecuteNone(string sqlcon){if(SQLFormat) sqlcon=Format(sqlcon);if(!OnCommand) return -1;Command.CommandText=sqlcon;return ExecuteNone();}
///<summary>以SQL带键值的方式打开本数据库，执行指令完毕后自动关闭数据库</summary>
public int ExecuteForOnce(string sqlcon){if(SQLFormat) sqlcon=Format(sqlcon);Open();int su=ExecuteNone(sqlcon);Close(); return su;}
///<summary>所有使用的表必须带[]限制符.可全局定义</summary>
public string SQLTable{get{return _sqltable;}set{SQLFormat=true;_sqltable=value;}}//SQLFormat同时为true
///<summary>替换SQLRowsName的列.可全局定义</summary>
public string SQLRows{get{return _sqlrows;}set{SQLFormat=true;_sqlrows=value;}}//SQLFormat同时为true
//以SQLTable和SQLRows替换SQL语句中的SQLTableName和SQLRowsName
private string Format(string s){
// Every occurrence of the token text is replaced; for example, with _sqltable "[Users]", "SELECT *
// FROM [TABLE]" becomes "SELECT * FROM [Users]".
if(_sqltable!=null) s=s.Replace(SQLTableName,_sqltable);
if(_sqlrows!=null) s=s.Replace(SQLRowsName,_sqlrows);
return s;
}
///<summary>RecordDataSet记录行集</summary>
public class RecordDataSet:sqlData{
public System.Data.OleDb.OleDbDataAdapter DataAdapter;
private System.Data.OleDb.OleDbCommandBuilder CommandBuilder;
/// <summary>
/// This DataSet field hides the outer class's RecordDataSet field of the same name.
/// </summary>
public System.Data.DataSet DataSet=new System.Data.DataSet();
/// <summary>
/// The implicit base constructor runs first and builds a connection from the globals, which is then
/// replaced by the one passed in.
/// </summary>
public RecordDataSet(System.Data.OleDb.OleDbConnection connection){
Connection=connection;
DataAdapter=new System.Data.OleDb.OleDbDataAdapter();
DataAdapter.SelectCommand=new System.Data.OleDb.OleDbCommand();
DataAdapter.SelectCommand.Connection=connection;
CommandBuilder=new System.Data.OleDb.OleDbCommandBuilder(DataAdapter);
}
/// <summary>
/// This hides the inherited Command field only for code inside RecordDataSet; inherited methods
/// such as Open and Execute still use the base field.
/// </summary>
public System.Data.OleDb.OleDbCommand Command{get{return DataAdapter.SelectCommand;} set{DataAdapter.SelectCommand=value;}}
public RecordDataSet(System.Data.OleDb.OleDbCommand command,string sqlconn){
Connection=command.Connection;
// The select text is used as given, without Format, because the format settings are copied only
// after construction.
DataAdapter=new System.Data.OleDb.OleDbDataAdapter(sqlconn,Connection);
CommandBuilder=new System.Data.OleDb.OleDbCommandBuilder(DataAdapter);
}
///<summary>填充记录集</summary>
public void Fill(System.Data.DataSet c,string tableName){
DataAdapter.Fill(c,tableName);
}///<summary>获得或设置最近的一次洞的行集指令</summary>
public string LastCommand{
get{
return DataAdapter.SelectCommand.CommandText;
}
set{
// The text is upper-cased and leading whitespace trimmed, so " select *" goes to SelectCommand,
// and anything not starting with SELECT, UPDATE or DELETE becomes the insert command.
string s=value.ToUpper().TrimStart();
if(s.StartsWith("SELECT"))
SelectCommand=value;
else if(s.StartsWith("UPDATE"))
UpdateCommand=value;
else if(s.StartsWith("DELETE"))
DeleteCommand=value;
else
InsertCommand=value;
}
}
///<summary>获得或设置方法SELECT的SQL指令</summary>
public string SelectCommand{
get{return DataAdapter.SelectCommand.CommandText;}
set{DataAdapter.SelectCommand.CommandText=value;}
}
///<summary>获得或设置方法UPDATE的SQL指令</summary>
public string UpdateCommand{
get{return DataAdapter.UpdateCommand.CommandText;}
set{
// The new command has no connection assigned, and each getter throws until its command has been
// set.
DataAdapter.UpdateCommand=new System.Data.OleDb.OleDbCommand(value);
}
}
///<summary>获得或设置方法DELETE的SQL指令</summary>
public string DeleteCommand{
get{return DataAdapter.DeleteCommand.CommandText;}
set{
DataAdapter.DeleteCommand=new System.Data.OleDb.OleDbCommand(value);
}
}
///<summary>获得或设置方法INSERT的SQL指令</summary>
public string InsertCommand{
get{return DataAdapter.InsertCommand.CommandText;}
set{
DataAdapter.InsertCommand=new System.Data.OleDb.OleDbCommand(value);
}
}///<summary>填充没有外键关系的表</summary>
public void FillRow(System.Data.DataRow[] RowSet){
// The adapter runs its insert, update or delete command according to each row's state, so those
// commands must come from AutoCommand or the setters.
DataAdapter.Update(RowSet);
}
public void FillRow(System.Data.DataRow[] RowSet,bool d){
// The ContinueUpdateOnError setting stays on the adapter for every later update.
DataAdapter.ContinueUpdateOnError=d;
DataAdapter.Update(RowSet);}
///<summary>自动设定指令</summary>
public void AutoCommand(){
// The builder derives these from the current select command.
DataAdapter.DeleteCommand=CommandBuilder.GetDeleteCommand();
DataAdapter.InsertCommand=CommandBuilder.GetInsertCommand();
DataAdapter.UpdateCommand=CommandBuilder.GetUpdateCommand();
}
///<summary>DataAdapter更新DataSet中的指定表</summary>
public void Update(System.Data.DataSet ds,string tn){
DataAdapter.Update(ds,tn);
}
///<summary>DataAdapter更新DataTable</summary>
public void Update(System.Data.DataTable dt){
DataAdapter.Update(dt);
}
///<summary>DataAdapter更新DataSet</summary>
public void Update(System.Data.DataSet ds){
DataAdapter.Update(ds);
}///<summary>设置一个别名</summary>
public void AddRelation(string source,string datasettable){
DataAdapter.TableMappings.Add(source,datasettable);
}
///<summary>设置所有OLEDb下的表格为数据源</summary>
public void AddAllRelation(System.Data.DataSet ds){
foreach(System.Data.DataTable d in ds.Tables){
// Each table is mapped to a source table with the same name.
DataAdapter.TableMappings.Add(d.TableName,d.TableName);
}
}///<summary>不推荐使用条件字符串填充DataSet,推荐使用方法4的参数填充</summary>
public void FillTable(string TableName,string Rows,string Condition){
// The parts are joined as given; for example ("Users","Name","Age>3") gives "SELECT Name FROM
// [Users] WHERE Age>3", filled into this object's own DataSet table "Users".
DataAdapter.SelectCommand.CommandText="SELECT "+Rows+" FROM ["+TableName+"] WHERE "+Condition;
DataAdapter.Fill(DataSet,TableName);
}///<summary>填充DataSet</summary>
public void FillTable(string TableName,string Rows){
DataAdapter.SelectCommand.CommandText="SELECT "+Rows+" FROM ["+TableName+"]";
DataAdapter.Fill(DataSet,TableName);
}
}
}
}
