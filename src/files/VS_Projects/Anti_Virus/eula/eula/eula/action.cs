/*
 * Ends the current process at once with Kill, so no later code in it runs.
 */
using System.Diagnostics;

namespace PromoList
{
    class action
    {
        public static void taskkill()
        {
            //Закрывается сама программа проверки
            Process.GetCurrentProcess().Kill();
        }
    }
}
