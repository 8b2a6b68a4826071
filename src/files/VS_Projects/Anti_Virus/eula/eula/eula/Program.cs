/*
 * Checks a consent file, eula-cash/eula.txt, and acts on its exact contents. If the file holds the
 * exact "eula=true" line, the program only sets the title, writes to the console and calls
 * action.taskkill. If it holds the "eula=false" line or anything else, it also kills every process
 * named "Start Program" or "Hello.mp3". If the file is missing, it is created with the "false"
 * line, so the user must edit it before a later run takes the "true" path.
 */
using PromoList;
using System;
using System.Diagnostics;
using System.IO;

namespace eula
{
    class Program
    {
        static void Main(string[] args)
        {
            // The relative folder name is resolved against the current working directory, not
            // necessarily the executable's folder.
            if (Directory.Exists("eula-cash") == false)
            {
                //Если папка не найдена, создать
                Directory.CreateDirectory("eula-cash");
            }
            if (File.Exists("eula-cash/eula.txt") == true)
            {
                //Если файл найден, проверить что внутри
                string eula = File.ReadAllText("eula-cash/eula.txt");
                // The comparison is exact and case-sensitive over the whole file, including the
                // Russian comment text and its trailing space, so an added newline makes it fail.
                if (eula == "eula=true" + "  //это eula, если вы доверяете Гоше, то можете поставить " + "\"" + "eula=true" + "\"" + ". Не удаляйте этот комментарий! ")
                {
                    //Если русская фраза правильная, то
                    Console.Title = "Ой как приятно, девочки! :)";
                    //Пишется в консоль
                    Console.Write("eula=true");
                    // In this branch no processes are killed by name before action.taskkill is
                    // called.
                    action.taskkill();
                }
                else
                {
                    if (eula == "eula=false" + "  //это eula, если вы доверяете Гоше, то можете поставить " + "\"" + "eula=true" + "\"" +". Не удаляйте этот комментарий! ")
                    {  
                        //Если русская фраза неправильная, то
                        Console.Title = "Так вы мне не доверяете?! >:\\";
                        //Пишется в консоль
                        Console.Write("Ошибка: В файле eula.txt поставлена \"eula=false\" ");

                        // GetProcessesByName matches the name without an extension and returns an
                        // empty array when nothing matches, so the loop then does nothing.
                        Process[] startProgram = Process.GetProcessesByName("Start Program");
                        //Процесс закрывается
                        foreach (Process p in startProgram)
                        {
                            p.Kill();
                        }
                        Process[] helloMp3 = Process.GetProcessesByName("Hello.mp3");
                        foreach (Process p in helloMp3)
                        {
                            p.Kill();
                        }
                        action.taskkill();
                    }
                    else
                    {
                        //Если фраза не распознана, то
                        Console.WriteLine("Ошибка: не удалось проверить файл eula.txt, попробуйте удалить файл, и запустить программу проверки снова.");
                        // Unrecognised content is handled like "false": the same processes are
                        // killed.
                        Console.Title = "Двойка за незнание правил соглашения! >:(";
                        Process[] startProgram = Process.GetProcessesByName("Start Program");
                        foreach (Process p in startProgram)
                        {
                            p.Kill();
                        }
                        Process[] helloMp3 = Process.GetProcessesByName("Hello.mp3");
                        foreach (Process p in helloMp3)
                        {
                            p.Kill();
                        }
                        action.taskkill();
                    }
                }
            }
            else
            {
                //Если файл отсутствует, то
                Console.Title = "Вы упали, девочки! :(";
                //Создается файл
                File.Create("eula-cash/eula.txt").Close();
                //Создается русская фраза
                File.WriteAllText("eula-cash/eula.txt", "eula=false" + "  //это eula, если вы доверяете Гоше, то можете поставить " + "\"" + "eula=true" + "\"" + ". Не удаляйте этот комментарий! ");
                // The file now holds the "false" line, so every later run takes the "false" branch
                // until someone edits it.
                Console.Write("Ошибка: В файле eula.txt поставлена \"eula=false\" ");

                Process[] startProgram = Process.GetProcessesByName("Start Program");
                //Процесс закрывается              
                foreach (Process p in startProgram)
                {
                    p.Kill();
                }

                Process[] helloMp3 = Process.GetProcessesByName("Hello.mp3");
                foreach (Process p in helloMp3)
                {
                    p.Kill();
                }
                action.taskkill();
            }
            // Every branch reaches here, so the console window stays open until a key is pressed.
            Console.ReadKey();
        }
    }
}
