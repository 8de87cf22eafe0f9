/*
 * Records logged lines in one static list, also writing each to the console; a log window shows
 * the list as it stood when built, not lines logged later.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IxvoNor
{
    public partial class Logger : Form
    {
        private static List<string> lines = new List<string>();

        public static void log(string line)
        {
            lock (lines)
            {
                lines.Add(line);
            }
            Console.WriteLine(line);
        }

        public Logger()
        {
            InitializeComponent();
            lock (lines)
            {
                textBox1.Lines = lines.ToArray();
            }
        }
    }
}
