/*
 * Defines a static command identifier, LOGIN, with the value 1001.
 */
namespace LSocket.cmd
{
    public class CommandID
    {
        /**
         * 登录
         */
       
        public static int LOGIN = 1001;
      
    }
}
