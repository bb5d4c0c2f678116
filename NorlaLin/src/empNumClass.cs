/*
 * Builds an ID by zero-padding a string to six characters and prefixing "YP-".
 */
namespace NorlaLin
{
    public class empNumClass
    {
        public static string CreateEmpNum (string num) 
        {
            string strZero = string.Empty;
            // Adds 6 minus length zeros, so "42" becomes "YP-000042"; inputs of six or more
            // characters get none.
            for (int i=1; i <=6-num.Length ; i ++) 
            {
                strZero +="0";
            }
            strZero +=num;
            return "YP-" +strZero;
        }
    }
}
