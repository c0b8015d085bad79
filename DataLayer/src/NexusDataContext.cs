/*
 * Maps the dashboard's tables to LINQ to SQL entity classes through attributes, and exposes one
 * Table per entity on a DataContext built over a connection the caller supplies. Tab rows hold a
 * page's title, four column widths and stored HTML. UserTab rows link a user to a tab with an
 * access level, a position and a deleted flag. TabWidget rows place a Widget on a tab by column
 * and order, and carry that instance's XML state. Keys generated by the database are read back
 * into the objects on insert, so callers can use them as soon as the insert is submitted.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataLayer
{
    /// <summary>
    /// The dashboard's database: tabs, the users' links to them, widgets and their instances on
    /// tabs, and the users' settings.
    /// </summary>
    public partial class NexusDataContext : DataContext
    {
        /// <summary>
        /// Every query and SubmitChanges runs over the connection passed in, so the caller chooses
        /// both the provider and the database.
        /// </summary>
        public NexusDataContext(IDbConnection connection)
            : base(connection)
        { }

        /// <summary>
        /// Each property asks this context for its table, so queries and inserts made through it
        /// share the context's identity and change tracking.
        /// </summary>
        public Table<Widget> Widgets { get { return GetTable<Widget>(); } }
        public Table<TabWidget> TabWidgets { get { return GetTable<TabWidget>(); } }
        public Table<UserTab> UserTabs { get { return GetTable<UserTab>(); } }
        public Table<Tab> Tabs { get { return GetTable<Tab>(); } }
        public Table<UserSetting> UserSettings { get { return GetTable<UserSetting>(); } }
    }

    [Table(Name = "Tab")]
    public partial class Tab
    {
        /// <summary>
        /// AutoSync.OnInsert makes LINQ to SQL read the generated key back into ID right after the
        /// insert; this is how a caller learns a new tab's number.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get; set; }
        [Column]
        public Guid UserId { get; set; }
        [Column]
        public string Title { get; set; }
        [Column]
        public DateTime CreatedDate { get; set; }
        [Column]
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// Each width is one byte, so it holds 0 to 255.
        /// </summary>
        [Column]
        public byte PanelWidth_1 { get; set; }
        [Column]
        public byte PanelWidth_2 { get; set; }
        [Column]
        public byte PanelWidth_3 { get; set; }
        [Column]
        public byte PanelWidth_4 { get; set; }
        [Column]
        public string InnerHTML { get; set; }
        [Column]
        public string Icon { get; set; }
    }

    /// <summary>
    /// A user's link to a tab, with the access level the user holds on it.
    /// </summary>
    [Table(Name = "UserTab")]
    public partial class UserTab
    {
        /// <summary>
        /// These EntityRef fields are the Storage that the associations below name; LINQ to SQL
        /// fills and reads the related rows through them.
        /// </summary>
        private EntityRef<Tab> _Tab;
        private EntityRef<aspnet_User> _aspnet_User;

        /// <summary>
        /// UserID, TabId and RoleID together form the key, so a user can hold one link to a tab for
        /// each role; a second link with all three values equal breaks the key.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid UserID { get; set; }
        [Column(IsPrimaryKey = true)]
        public int TabId { get; set; }
        [Column(IsPrimaryKey = true)]
        public int RoleID { get; set; }
        /// <summary>
        /// Holds a TabAccessLevel as a plain int; callers cast it in both directions.
        /// </summary>
        [Column]
        public int AccessLevel { get; set; }
        /// <summary>
        /// A link marked deleted stays in the table; the tests expect its user to lose read access
        /// while the tab and other links remain.
        /// </summary>
        [Column]
        public bool Deleted { get; set; }
        /// <summary>
        /// Order is a reserved word in SQL, so the name is bracketed to keep it quoted in generated
        /// statements.
        /// </summary>
        [Column(Name = "[Order]")]
        public int Order { get; set; }

        /// <summary>
        /// Joins TabId to Tab.ID; IsForeignKey marks this side as the one holding the key.
        /// </summary>
        [Association(Name = "Tab_UserTab", Storage = "_Tab", ThisKey = "TabId", OtherKey = "ID", IsForeignKey = true, DeleteRule = "CASCADE")]
        public Tab Tab
        {
            get { return _Tab.Entity; }
            set { _Tab.Entity = value; }
        }

        /// <summary>
        /// The spellings differ: UserID here is matched to aspnet_User.UserId.
        /// </summary>
        [Association(Name = "aspnet_User_UserTab", Storage = "_aspnet_User", ThisKey = "UserID", OtherKey = "UserId", IsForeignKey = true)]
        public aspnet_User aspnet_User
        {
            get { return _aspnet_User.Entity; }
            set { _aspnet_User.Entity = value; }
        }
    }

    [Table(Name = "aspnet_Users")]
    public partial class aspnet_User
    {
        private EntityRef<UserSetting> _UserSetting;

        [Column(IsPrimaryKey = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// One-to-one: IsUnique with IsForeignKey false puts the key on the UserSetting side,
        /// matched on UserId, so a user has at most one settings row.
        /// </summary>
        [Association(Name = "aspnet_User_UserSetting", Storage = "_UserSetting", ThisKey = "UserId", OtherKey = "UserId", IsUnique = true, IsForeignKey = false)]
        public UserSetting UserSetting
        {
            get { return _UserSetting.Entity; }
            set { _UserSetting.Entity = value; }
        }
    }

    [Table(Name = "UserSetting")]
    public partial class UserSetting
    {
        [Column(IsPrimaryKey = true)]
        public Guid UserId { get; set; }
        /// <summary>
        /// Holds a tab ID, but as a plain int with no association to Tab, so the mapping does not
        /// tie it to an existing tab; it is 0 when a row is inserted without it.
        /// </summary>
        [Column]
        public int ActiveTab { get; set; }
    }

    [Table(Name = "Widget")]
    public partial class Widget
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get; set; }
        [Column]
        public string Name { get; set; }
        /// <summary>
        /// An XML string; the tests expect a widget added without a state to start with this one.
        /// </summary>
        [Column]
        public string DefaultState { get; set; }
    }

    /// <summary>
    /// An instance of a widget on a tab, with its place (column and order) and its state.
    /// </summary>
    [Table(Name = "TabWidget")]
    public partial class TabWidget
    {
        /// <summary>
        /// Generated and read back on insert like Tab.ID; this key is spelled Id, unlike ID on Tab
        /// and Widget.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int Id { get; set; }
        [Column]
        public int TabId { get; set; }
        [Column]
        public int WidgetId { get; set; }
        /// <summary>
        /// ColumnNo and OrderNo give the instance's place; in the tests OrderNo counts from 1 at
        /// the top of a column.
        /// </summary>
        [Column]
        public int ColumnNo { get; set; }
        [Column]
        public int OrderNo { get; set; }
        /// <summary>
        /// Per-instance XML of the form
        /// &lt;state&gt;&lt;name&gt;value&lt;/name&gt;...&lt;/state&gt;, which the property updates
        /// rewrite.
        /// </summary>
        [Column]
        public string State { get; set; }
        [Column]
        public string Title { get; set; }
        [Column]
        public string Icon { get; set; }
        [Column]
        public bool Expanded { get; set; }
        [Column]
        public int Height { get; set; }
        [Column]
        public DateTime CreatedDate { get; set; }
        [Column]
        public DateTime LastUpdate { get; set; }
    }
}
