using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Restaurant.Tests
{
    /// <summary>
    /// Each test starts on a fresh copy of the sample database (restaurant_template, built by the
    /// test command) and a session signed in as the sample's ADMIN through MainClass's sign-in dialog.
    /// </summary>
    static class TestDb
    {
        // scripts/test.sh names the database after the checkout; its template carries "_template".
        static readonly string Name = System.Text.RegularExpressions.Regex.Match(global.objmain.Get_ConnectionString(), "Initial Catalog=([^;]+)").Groups[1].Value;

        public static void Reset()
        {
            Application.DoEvents(); // a quit left by a test that ended the application would close the next dialog
            global.ConnectionClose();
            Main.globalclass.conn.Close();
            Npgsql.NpgsqlConnection.ClearAllPools();
            using (Npgsql.NpgsqlConnection c = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=5433;Database=postgres;Username=pos;Password=pos;Pooling=false"))
            {
                c.Open();
                new Npgsql.NpgsqlCommand("drop database if exists " + Name + " with (force)", c).ExecuteNonQuery();
                new Npgsql.NpgsqlCommand("create database " + Name + " template " + Name + "_template", c).ExecuteNonQuery();
            }
            Dialogs.Run(() => new MainClass(), f =>
            {
                frmUserPermission p = (frmUserPermission)f;
                p.txtUserID.Text = "ADMIN"; p.txtPassword.Text = "admin";
                p.btnOK.PerformClick();
                return true;
            });
            global.ConnectionOpen();
            Main.globalclass.conn.ConnectionString = global.objmain.Get_ConnectionString();
            Main.globalclass.conn.Open();
        }

        // The program's own SqlClient types clash with System.Data's here: go through global.
        public static DataTable Rows(string sql)
        {
            return global.GetDataset(sql, "tbl").Tables[0];
        }

        public static object Scalar(string sql)
        {
            return Rows(sql).Rows[0][0];
        }

        public static void Exec(string sql)
        {
            using (Npgsql.NpgsqlConnection c = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=5433;Database=" + Name + ";Username=pos;Password=pos;Pooling=false"))
            {
                c.Open();
                new Npgsql.NpgsqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            MethodInfo m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return m.Invoke(target is Type ? null : target, args);
        }

        public static string Run(string exe, string args)
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(exe, args) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        public static string PdfText(string file)
        {
            return Run("pdftotext", "-layout \"" + file + "\" -");
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }

    /// <summary>
    /// Answers the modal windows a screen opens: message boxes are closed and their text kept;
    /// any other dialog goes to the handler, which works it and closes it.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Run(Action action, Func<Form, bool> handler = null)
        {
            List<string> messages = new List<string>();
            List<Form> seen = new List<Form>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        messages.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                        seen.Add(f);
                        f.Close();
                    }
                    else if (handler != null)
                    {
                        // Posted, so the timer keeps ticking while the handler's own message boxes are open.
                        seen.Add(f);
                        f.BeginInvoke(new Action(() => { if (!handler(f)) f.Close(); }));
                    }
                    else
                    {
                        seen.Add(f);
                        f.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }

        static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}
