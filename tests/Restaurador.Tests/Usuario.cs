using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using SqlServerStandIn;
using WindowsFormsApplication1;
using Xunit;

namespace Restaurador.Tests
{
    /// <summary>
    /// The SQL Server stand-in that every test talks to, with its one login.
    /// </summary>
    public sealed class Servidor : IDisposable
    {
        public const string Login = "sa";
        public const string Clave = "Clave123";
        private readonly StandInServer server = new StandInServer(Login, Clave);

        public Servidor()
        {
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }

    [CollectionDefinition("frmBak")]
    public sealed class ColeccionFrmBak : ICollectionFixture<Servidor>
    {
    }

    /// <summary>
    /// Starts the program as Program.Main does and plays the user: runs the steps on the form's
    /// thread, answers each message box (Yes, else OK) and picks the queued folder in each folder
    /// dialog, as a person would click through them.
    /// </summary>
    public sealed class Usuario
    {
        private const BindingFlags Oculto = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public readonly List<string> Mensajes = new List<string>();
        public readonly Queue<string> Carpetas = new Queue<string>();
        public frmBak Form;

        public static void Abrir(Action<Usuario> pasos)
        {
            Usuario u = new Usuario();
            Exception error = null;
            // Only the thread that made a control may touch it: .NET checks this under a debugger,
            // Mono only when asked.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
            Thread hilo = new Thread(() =>
            {
                EventHandler inicio = null;
                inicio = (s, e) =>
                {
                    Application.Idle -= inicio;
                    u.Form = Application.OpenForms.OfType<frmBak>().Single();
                    System.Windows.Forms.Timer reloj = new System.Windows.Forms.Timer { Interval = 100 };
                    reloj.Tick += (s2, e2) => u.Responder();
                    reloj.Start();
                    try
                    {
                        pasos(u);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    reloj.Stop();
                    u.Form.Close();
                };
                Application.Idle += inicio;
                WindowsFormsApplication1.Program.Main();
            });
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            Assert.True(hilo.Join(TimeSpan.FromMinutes(3)), "the form did not close");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Control<T>(string nombre)
        {
            return (T)typeof(frmBak).GetField(nombre, Oculto).GetValue(Form);
        }

        /// <summary>
        /// A mouse click on the control: it takes the focus and its Click handlers run.
        /// </summary>
        public void Clic(string nombre)
        {
            Clic(Control<Control>(nombre));
        }

        public void Clic(Control control)
        {
            control.Focus();
            Raton(control, "OnClick", EventArgs.Empty);
        }

        private static void Raton(Control control, string evento, EventArgs e)
        {
            control.GetType().GetMethod(evento, Oculto, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public void Escribir(string nombre, string texto)
        {
            Control<Control>(nombre).Text = texto;
        }

        public void Conectar(string clave = Servidor.Clave)
        {
            Escribir("txtServidor", "localhost");
            Escribir("txtUser", Servidor.Login);
            Escribir("txtPass", clave);
        }

        public Telerik.WinControls.UI.RadGridView Grilla
        {
            get { return Control<Telerik.WinControls.UI.RadGridView>("gridData"); }
        }

        public object Celda(int fila, int columna)
        {
            return Grilla.Rows[fila].Cells[columna].Value;
        }

        /// <summary>
        /// Clicks the middle of a cell in the grid: the mouse goes down, clicks and goes up there.
        /// </summary>
        public void ClicCelda(int fila, int columna)
        {
            System.Drawing.Rectangle celda = Grilla.GetCellDisplayRectangle(columna, fila, false);
            MouseEventArgs raton = new MouseEventArgs(MouseButtons.Left, 1, celda.X + celda.Width / 2, celda.Y + celda.Height / 2, 0);
            Raton(Grilla, "OnMouseDown", raton);
            Clic(Grilla);
            Raton(Grilla, "OnMouseClick", raton);
            Raton(Grilla, "OnMouseUp", raton);
        }

        /// <summary>
        /// "BAK" with the folder chosen in its dialog, then "MDF" and "LDF" with theirs.
        /// </summary>
        public void ListarBackups(Carpeta carpeta)
        {
            Carpetas.Enqueue(carpeta.Bak);
            Clic("btnBak");
            Carpetas.Enqueue(carpeta.Mdf);
            Clic("radButton3");
            Carpetas.Enqueue(carpeta.Ldf);
            Clic("btnLdf");
        }

        /// <summary>
        /// Logs in, lists the backups with their folders, ticks every row and presses
        /// "Procesar" (answering Yes).
        /// </summary>
        public void ProcesarTodas(Carpeta carpeta)
        {
            Conectar();
            ListarBackups(carpeta);
            Clic("chkSuc");
            Clic("radButton4");
        }

        /// <summary>
        /// Lets the form work (the background worker, its messages) until the condition holds.
        /// </summary>
        public void Esperar(Func<bool> condicion)
        {
            DateTime fin = DateTime.Now.AddSeconds(60);
            while (!condicion())
            {
                Assert.True(DateTime.Now < fin, "timed out waiting for the form");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void Responder()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                FieldInfo texto = f.GetType().GetField("msgbox_text", Oculto);
                TreeView arbol = Todos(f).OfType<TreeView>().FirstOrDefault();
                List<Button> botones = Todos(f).OfType<Button>().ToList();
                if (texto != null)
                {
                    Mensajes.Add((string)texto.GetValue(f));
                    (botones.FirstOrDefault(b => b.Text == "Yes") ?? botones.First(b => b.Text == "OK")).PerformClick();
                }
                else if (arbol != null && f != Form)
                {
                    if (Carpetas.Count > 0 && Elegir(arbol.Nodes[0].Nodes, Carpetas.Dequeue()))
                        botones.First(b => b.Text == "OK").PerformClick();
                    else
                        botones.First(b => b.Text == "Cancel").PerformClick();
                }
            }
        }

        /// <summary>
        /// Opens the folder tree under "My Computer" down to the folder and selects it.
        /// </summary>
        private static bool Elegir(TreeNodeCollection nodos, string carpeta)
        {
            foreach (TreeNode nodo in nodos)
            {
                string ruta = (string)nodo.GetType().GetProperty("RealPath", Oculto).GetValue(nodo);
                if (ruta == carpeta)
                {
                    nodo.TreeView.SelectedNode = nodo;
                    return true;
                }
                if (ruta.StartsWith("MyComputer") || carpeta.StartsWith(ruta.TrimEnd('/') + "/"))
                {
                    nodo.Expand();
                    if (Elegir(nodo.Nodes, carpeta))
                        return true;
                }
            }
            return false;
        }

        private static IEnumerable<Control> Todos(Control control)
        {
            foreach (Control hijo in control.Controls)
            {
                yield return hijo;
                foreach (Control nieto in Todos(hijo))
                    yield return nieto;
            }
        }
    }

    /// <summary>
    /// A temporary folder with the stand-in's plain-text .bak files and folders for MDF and LDF.
    /// </summary>
    public sealed class Carpeta : IDisposable
    {
        public readonly string Ruta = Path.Combine(Path.GetTempPath(), "restaurador-" + Guid.NewGuid().ToString("N"));

        public Carpeta()
        {
            Directory.CreateDirectory(Bak);
            Directory.CreateDirectory(Mdf);
            Directory.CreateDirectory(Ldf);
        }

        public string Bak { get { return Path.Combine(Ruta, "bak"); } }
        public string Mdf { get { return Path.Combine(Ruta, "mdf"); } }
        public string Ldf { get { return Path.Combine(Ruta, "ldf"); } }

        /// <summary>
        /// A backup of the database with a data and a log file (and more files if asked) and
        /// one table.
        /// </summary>
        public void Backup(string nombre, int archivos = 2)
        {
            List<string> lineas = new List<string> { "DATABASE " + nombre };
            lineas.Add("FILE " + nombre + "_Data D C:\\Data\\" + nombre + ".mdf");
            lineas.Add("FILE " + nombre + "_Log L C:\\Data\\" + nombre + "_log.ldf");
            for (int n = 2; n < archivos; n++)
                lineas.Add("FILE " + nombre + "_Extra" + n + " D C:\\Data\\" + nombre + n + ".ndf");
            lineas.Add("TABLE Clientes");
            File.WriteAllLines(Path.Combine(Bak, nombre + ".bak"), lineas);
        }

        public void Dispose()
        {
            Directory.Delete(Ruta, true);
        }
    }
}
