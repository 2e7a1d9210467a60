/*
 * Static helpers shared across the application: packing the local data folder into an encrypted
 * zip and hashing it, hex and byte-size formatting, lenient number parsing, and turning stored
 * strings into field controls and person-type labels. Data paths start from the user's Documents
 * folder through RootDataFolder, which ZipArchivos reads. ObtenerCampo and GetAuxProperties both
 * read field metadata: the first picks a control by type name, the second unpacks an aux string
 * that is either plain text or JSON carrying base64 scripts. ObtenerTipoPersona and
 * ObtenerTiposDePersonas share one code-to-label table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using PermisoOperacionDatos;
using Ionic.Zip;
using Ionic.Zlib;
using PermisoOperacion.Control;
using PermisoOperacionNegocio;
using Newtonsoft.Json;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacion
{
    /// <summary>
    /// Clases auxiliares para uso general en la solución
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Logger used by GetAuxProperties to record aux strings that could not be parsed.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static string Version = "4.1.4.7 Puerto Varas";
        //publicos
        public static string WarningSignPNG = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAABvUlEQVR4nI2SwW4TMRCGPyfetCkJTRaIWopEqxRo4IDU0/Yd+gS9wL08D8+yb2ApN04gUUAqUrRw6CZNK7Rrr4fDptlGSQQjjSz7n/n8yx5YE0kcRtlwT7LhniRxGK2r0+uEbtg06sU5IHS/fjSAWlVXW3e790LQ2SfoHOALYZ2LlYBWq2Hqrz7M9/Wjc1qthvkvQBKHkXOeoL2DUmcodYZu71IUfqWLJYDWNdN8/R5xN9Whm7I5eIfW9SUXC4DydiFotsFeV4KdEjQf4lyx5GIB4HJvOoNTJJ9APq6EfIzYCd3BKc56sxKQxGFkrSdoaMhTxKbzIslTyFP0RoDNF99iDpimmXly+AaxKZJfIVkFIE+RWYb9Y67TzCwAkjiMrPNsbG1CloIdl3nfQVbmg1YN5yoXGuDX6Nbs7vfAjpF5m8J+PgYR5B4MFN2dHr9/JgZQOonDaHQ5pfOogdgpCimHVhTB24vyEz7173oBeNzTjH6ULvTlt4l5frgN7gZQCIKardX33MJMYXb+9NkWl98nRheFgDgoirnFu+Z8uF2+QfGnggmIAvGWwnn0wcvOycWXq5Vz/q/oH4UnfwFlZuAVdLyXBQAAAABJRU5ErkJggg==";
        //legacy
        public static bool debug = false;

        /// <summary>
        /// Paths are built by plain concatenation, so this value keeps its trailing slash; it is
        /// not readonly, so other code may change it and ZipArchivos picks up the current value.
        /// </summary>
        public static string RootDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"/PermisoOperacionData/";
        public static readonly string RootPostulacionesFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"/PermisoOperacionData_Postulaciones/";

        /// <summary>
        /// Path is concatenated directly with "Datos.zip", so it must end with a separator; the
        /// return value is the lowercase hex MD5 of the saved archive.
        /// </summary>
        public static string ZipArchivos(string Path)
        {
            using (ZipFile zip = new ZipFile())
            {
                // The archive is AES-256 encrypted with a fixed password and the fastest
                // compression level.
                zip.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                zip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                zip.CompressionLevel = CompressionLevel.Level1;
                // The second AddFile argument is the folder inside the archive, so the database
                // goes under "database/".
                zip.AddFile(RootDataFolder + "BD/PermisoOperacion.sqlite", "database");
                // This path is relative to the current directory and the empty folder name puts
                // version.txt at the archive root.
                zip.AddFile("BD/version.txt", "");
                Directory.CreateDirectory(RootDataFolder + "archivos/"); // an application without attachments has no folder yet
                // Folder contents go under "archivos/" in the archive; an empty folder still adds
                // an entry.
                zip.AddDirectory(RootDataFolder + "archivos/", "archivos");
                zip.Save(Path + "Datos.zip");
                // Hashing runs after Save so it covers the finished file; the result equals
                // getMd5Hash(Path + "Datos.zip").
                using (MD5 md5 = MD5.Create())
                using (var stream = File.OpenRead(Path + "Datos.zip"))
                {
                    return ToHex(md5.ComputeHash(stream), false);
                }
            }


        }

        /// <summary>
        /// Lowercase hex MD5 of a file's contents, the same form ZipArchivos returns.
        /// </summary>
        public static string getMd5Hash(string FilePath)
        {
            using (MD5 md5 = MD5.Create())
            using (var stream = File.OpenRead(FilePath))
            {
                return ToHex(md5.ComputeHash(stream), false);
            }
        }

        /// <summary>
        /// Two hex digits per byte, zero-padded: {0x0A, 0xFF} gives "0aff", or "0AFF" with
        /// upperCase; an empty array gives "".
        /// </summary>
        public static string ToHex(byte[] bytes, bool upperCase)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
            return result.ToString();
        }

        /// <summary>
        /// True only for boxed built-in numeric types; null, char, bool and numeric strings such as
        /// "5" give false.
        /// </summary>
        public static bool IsNumber(object value)
        {
            return value is sbyte
                    || value is byte
                    || value is short
                    || value is ushort
                    || value is int
                    || value is uint
                    || value is long
                    || value is ulong
                    || value is float
                    || value is double
                    || value is decimal;
        }

        /// <summary>
        /// The unit comes from the floor of log base 1024: 1536 gives place 1 and 1536/1024 = 1.5,
        /// so "1.5KB"; 1000 stays "1000B"; -2048 gives "-2KB". The number is formatted with the
        /// current culture, so the decimal separator may vary.
        /// </summary>
        public static string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            if (byteCount == 0)
                return "0" + suf[0];
            long bytes = Math.Abs(byteCount);
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }

        /// <summary>
        /// TryParse leaves d at 0 on failure, so null, empty or unparsable text returns 0; parsing
        /// follows the current culture.
        /// </summary>
        public static decimal StringToDecimal(string s)
        {
            decimal d;
            decimal.TryParse(s, out d);
            return d;
        }

        /// <summary>
        /// As with StringToDecimal, any input that does not parse as a long returns 0.
        /// </summary>
        public static long StringToLong(string s)
        {
            long l = 0;
            Int64.TryParse(s, out l);
            return l;
        }

        /// <summary>
        /// Comparisons are exact and case-sensitive, and any unmatched type, including null, falls
        /// through to a Textbox. The optional ids are read only by lista_rec (id_campo),
        /// comborelacionado (all four), lista_personas (id_campo and num_campo) and the three
        /// combobox types, which truncate id_campo to int.
        /// </summary>
        public static CampoBase ObtenerCampo(string tipo, long id_campo = 0, long num_campo = 0, long id_campo2 = 0, long num_campo2 = 0)
        {
            if (tipo == "binario")
                return new ComboSiNo();
            // "lista" and "lista_dos" both produce the same non-recursive Lista.
            if (tipo == "lista" || tipo == "lista_dos")
                return new Lista(false);
            if (tipo == "lista_accionistas")
                return new ListaAccionistas();
            if (tipo == "lista_rec")
                return new Lista(true, id_campo);
            if (tipo == "fecha")
                return new Fecha();
            if (tipo == "moneda")
                return new Moneda();
            if (tipo == "pais")
                return new Pais();
            if (tipo == "comborelacionado")
                return new ComboRelacionado(id_campo, num_campo, id_campo2, num_campo2);
            if (tipo == "lista_personas")
                return new ListaPersonas(id_campo, num_campo);
            if (tipo == "numero")
                return new Numero();
            if (tipo == "comuna")
                return new Comuna();
            if (tipo == "combobox")
                return new Combobox((int)id_campo);
            if (tipo == "ComboBoxObrasComplementarias")
                return new ComboBoxObrasComplementarias((int)id_campo);
            if (tipo == "comboboxotros")
                return new ComboboxOtros((int)id_campo);
            if (tipo == "comboboxpersonas")
                return new ComboboxPersonas();
            if (tipo == "ComboboxPersonasNaturales")
                return new ComboboxPersonasNaturales();
            if (tipo == "ComboboxObras")
                return new ComboboxObras();
            if (tipo == "ComboboxRazonSocial")
                return new ComboboxRazonSocial();
            if (tipo == "decimal")
                return new Control.Decimal();
            if (tipo == "malla")
                return new MallaSocietaria();
            if (tipo == "suma")
                return new Suma();
            if (tipo == "operacion")
                return new Operacion();
            if (tipo == "solotexto")
                return new SoloTexto();
            if (tipo == "tickscript")
                return new Script();
            if (tipo == "checkbox")
                return new Checkbox();

            return new Textbox();
        }

        /// <summary>
        /// A null or zero id hides the button. Each call with a real id adds another Click handler,
        /// so configuring the same button twice makes every click refresh the count twice.
        /// </summary>
        public static void ConfigurarBotonArchivoAValidar(Button b, long? id_archivo)
        {
            if (id_archivo == null || id_archivo == 0)
            {
                b.Visible = false;
                return;
            }
            b.Visible = true;
            b.Click += new EventHandler(button_Click);
            // The nullable id is boxed as a plain long here, which is why button_Click can unbox
            // Tag with a direct long cast.
            b.Tag = id_archivo;
            // Label shows the current attachment count, e.g. "3 Archivos Adjuntos".
            b.Text = FormularioAdjuntarBO.ContarArchivos((long)id_archivo).ToString() + " " + "Archivos Adjuntos";

        }
        /// <summary>
        /// Only re-reads the attachment count for the id kept in Tag and updates the label.
        /// </summary>
        private static void button_Click(object sender, System.EventArgs e)
        {
            Button b = (Button)sender;
            long id_formulario_archivo = (long)b.Tag;
            b.Text = FormularioAdjuntarBO.ContarArchivos(id_formulario_archivo).ToString() + " " + "Archivos Adjuntos";
        }

        /// <summary>
        /// Codes 1 to 9 match the Value and Text pairs in ObtenerTiposDePersonas, so changes belong
        /// in both; any other code returns "Otro".
        /// </summary>
        public static string ObtenerTipoPersona(long tipo)
        {
            switch (tipo)
            {
                case 1: return "PN1 Gerente General sociedad postulante";
                case 2: return "PN1 Director sociedad postulante";
                case 3: return "PN1 Apoderado sociedad postulante";
                case 4: return "PN1 Accionista persona natural sociedades hasta el 5%";
                case 5: return "PN2 Administrador sociedades hasta el 5%, distintas de la sociedad postulante";
                case 6: return "PN2 Director sociedades hasta el 5%, distintas de la sociedad postulante";
                case 7: return "PN2 Apoderado sociedades hasta el 5%, distintas de la sociedad postulante";
                case 8: return "PJ Accionista persona jurídica sociedades hasta el 5%";
                case 9: return "IN Inversionista institucional hasta el 5%";
                default: return "Otro";
            }
        }

        public static List<ComboItem> ObtenerTiposDePersonas()
        {
            return new List<ComboItem>
            {
                new ComboItem {Text= "PN1 Gerente General sociedad postulante", Value=1},
                new ComboItem {Text= "PN1 Director sociedad postulante", Value=2},
                new ComboItem {Text= "PN1 Apoderado sociedad postulante", Value=3},
                new ComboItem {Text= "PN1 Accionista persona natural sociedades hasta el 5%", Value=4},
                new ComboItem {Text= "PN2 Administrador sociedades hasta el 5%, distintas de la sociedad postulante", Value=5},
                new ComboItem {Text= "PN2 Director sociedades hasta el 5%, distintas de la sociedad postulante", Value=6},
                new ComboItem {Text= "PN2 Apoderado sociedades hasta el 5%, distintas de la sociedad postulante", Value=7},
                new ComboItem {Text= "PJ Accionista persona jurídica sociedades hasta el 5%", Value=8},
                new ComboItem {Text= "IN Inversionista institucional hasta el 5%", Value=9},
            };

        }

        /// <summary>
        /// Three outcomes: null or empty gives default properties; text not starting with "{"
        /// (leading spaces included) is kept whole in Aux; otherwise JSON is deserialized and its
        /// three script fields are base64-decoded as UTF-8.
        /// </summary>
        public static AuxProperties GetAuxProperties(string aux)
        {
            if (string.IsNullOrEmpty(aux))
                return new AuxProperties();
            AuxProperties propiedades = null;
            if (!aux.StartsWith("{"))
            {
                propiedades = new AuxProperties();
                propiedades.Aux = aux;
                return propiedades;
            }
            try
            {
                propiedades = JsonConvert.DeserializeObject<AuxProperties>(aux);
                // Missing script fields become "" because an empty base64 string decodes to no
                // bytes.
                propiedades.OnChange = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(propiedades.OnChange ?? ""));
                propiedades.TickScript = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(propiedades.TickScript ?? ""));
                propiedades.ValueScript = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(propiedades.ValueScript ?? ""));
            }
            catch (Exception e)
            {
                propiedades = new AuxProperties();
                propiedades.Aux = aux;
                log.Error("Error al intentar obtener JSON properties [" + aux + "]", e);
            }
            return propiedades;
        }
    }
}
