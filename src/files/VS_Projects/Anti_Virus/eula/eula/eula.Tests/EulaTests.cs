/*
 * Integration tests that run the built eula.dll as a separate dotnet process in a fresh temp
 * folder, next to a copy of sleep named "Start Program", then check what it printed, what eula.txt
 * holds afterwards and whether that sleep process was ended. Run creates eula-cash/eula.txt only
 * when text is given, so null simulates a first run.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace eula.Tests
{
    public class EulaTests
    {
        /// <summary>
        /// Expected files always end with this suffix after "eula=…"; a file holding only
        /// "eula=true" is treated as unreadable.
        /// </summary>
        const string Comment = "  //это eula, если вы доверяете Гоше, то можете поставить \"eula=true\". Не удаляйте этот комментарий! ";
        const string Refused = "Ошибка: В файле eula.txt поставлена \"eula=false\" ";

        //Запускает eula.dll в новой папке, пока работает "Start Program" (копия sleep);
        //возвращает вывод, eula.txt после запуска и закрыт ли "Start Program"
        static (string output, string eula, bool closed) Run(string eulaText)
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string file = Path.Combine(dir, "eula-cash", "eula.txt");
            if (eulaText != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, eulaText);
            }
            string program = Path.Combine(dir, "Start Program");
            // Relies on /bin/sleep, so these tests need a Unix-like system.
            File.Copy("/bin/sleep", program);
            using Process other = Process.Start(program, "60");
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "eula.dll"))
            {
                WorkingDirectory = dir,
                RedirectStandardOutput = true,
            };
            using Process checker = Process.Start(start);
            // Output is read to the end before waiting, so a full pipe cannot block the checker.
            string output = checker.StandardOutput.ReadToEnd();
            checker.WaitForExit();
            // sleep 60 outlives this 5 second wait, so true means the checker ended it; otherwise
            // it is killed here.
            bool closed = other.WaitForExit(5000);
            if (!closed)
            {
                other.Kill();
            }
            // Read after the run, so first-run tests see the file the checker wrote.
            string eula = File.ReadAllText(file);
            Directory.Delete(dir, true);
            return (output, eula, closed);
        }

        [Fact]
        public void FirstRunWritesEulaFalseAndClosesSuite()
        {
            var (output, eula, closed) = Run(null);
            Assert.Equal(Refused, output);
            Assert.Equal("eula=false" + Comment, eula);
            Assert.True(closed);
        }

        [Fact]
        public void EulaTrueLeavesSuiteRunning()
        {
            var (output, _, closed) = Run("eula=true" + Comment);
            Assert.Equal("eula=true", output);
            Assert.False(closed);
        }

        [Fact]
        public void EulaFalseClosesSuite()
        {
            var (output, _, closed) = Run("eula=false" + Comment);
            Assert.Equal(Refused, output);
            Assert.True(closed);
        }

        [Fact]
        public void UnknownEulaClosesSuite()
        {
            var (output, _, closed) = Run("eula=true");
            Assert.StartsWith("Ошибка: не удалось проверить файл eula.txt, ", output);
            Assert.True(closed);
        }
    }
}
