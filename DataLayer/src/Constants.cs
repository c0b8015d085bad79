namespace DataLayer
{
    public class Constants
    {
        /// <summary>
        /// RoleID of a user's own link to a tab.
        /// </summary>
        public const int Role_Individual = 0;
    }
}
