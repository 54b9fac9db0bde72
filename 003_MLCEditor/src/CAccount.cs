/*
 * Holds an account name and its password as two settable string properties.
 */
namespace MLCEditor
{
    public class CAccount
    {
        public string account { set; get; }
        public string password { set; get; }
    }
}
