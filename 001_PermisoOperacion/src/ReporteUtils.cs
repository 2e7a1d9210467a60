/*
 * Builds the permit report as one HTML page and writes it out either as HTML or as PDF.
 * GenerarReporte loads a template page and lifts its first table out as a pattern. It clones that
 * pattern once per form title and fills its body with one row per field. List, grid and person
 * fields are rendered by CrearLista, CrearListaTipoDos and the person-table helpers, which read
 * headers, records and persons through the business-object classes. After the form tables it
 * appends an attachments annex and two validation tables; both validation tables are built by
 * GenerarTituloValidaciones and GenerarTablaValidaciones appending rows to a tbody passed in by
 * the caller. GenerarPDF and GenerarHTML take the finished string and write it to a path.
 */
using log4net;
using NSoup;
using NSoup.Nodes;
using OpenHtmlToPdf;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Parse = NSoup.Parse;

namespace PermisoOperacion
{
    /// <summary>
    /// All members are static and the class has no fields, so a report holds only what the
    /// business-object calls return while it is being built.
    /// </summary>
    public class ReporteUtils
    {
        /// <summary>
        /// Returns the whole report page as a string. md5hash is written as text into the element
        /// with id md5Codigo, so the empty default leaves that element empty. The template path is
        /// relative and resolves against the current directory. The template must contain at least
        /// one table and an element with id md5Codigo.
        /// </summary>
        public static string GenerarReporte(string md5hash="")
        {
            // The value of field 5 is read once and passed as the same filter argument to every
            // ObtenerCampos call below.
            string condicionesEspeciales = FormularioGrillaBO.ObtenerCampo(5).valor;
            Document informe = NSoupClient.Parse(File.ReadAllText("Informe/BaseInforme.html"));
            // The first table is kept as markup and then removed from the page, so it serves only
            // as a pattern, and no empty copy of it stays in the output.
            string tablaBase = informe.Select("table").First.ToString();
            informe.Select("table").First.Remove();
            informe.Select("#md5Codigo").First.Text(md5hash);
            foreach (TituloFormularioDTO titulo in FormularioGrillaBO.ObtenerTitulosFormulario())
            {
                // Parsing tablaBase anew for each title gives every title its own table element to
                // fill and append.
                Element tabla = NSoupClient.Parse(tablaBase).Select("table").FirstOrDefault();
                tabla.Select(".nombre_formulario").Html(titulo.titulo);
                // Html collects the row markup for this title as a string; it is set into the
                // tbody in one step after all fields and subtitles are done.
                string Html = "";

                // Fields directly under a title only distinguish lista from plain values;
                // lista_dos, lista_accionistas, malla and lista_personas are recognised only in
                // the subtitle loop below.
                foreach (CampoDTO campo in FormularioGrillaBO.ObtenerCampos((int)titulo.numero_formulario.Value, condicionesEspeciales, false))
                {
                    if (campo.tipo_dato == "lista")
                    {
                        // A list field takes two full-width rows: its name, then the table
                        // CrearLista builds from the field's id.
                        Html = Html + "<tr><td colspan=\"3\" class=\"nombre-campo\">" + campo.nombre_tipo + "</td></tr>";
                        Html = Html + "<tr><td colspan=\"3\">" + CrearLista(campo.id) + "</td></tr>";
                    }
                    else
                    {
                        // Plain fields become a three-cell row of name, colon and value, with the
                        // value HTML-encoded, e.g. a value of a<b is written as a&lt;b.
                        Html = Html + "<tr><td class=\"nombre-campo\">" + campo.nombre_tipo + "</td><td> : </td><td>" + CodificarHtml(campo.valor) + "</td></tr>";
                    }
                }

                // The subtitles of this title come after its own fields. Each one is a full-width
                // heading row followed by the rows of its own form number.
                foreach (SubtituloFormularioDTO subtitulo in FormularioGrillaBO.ObtenerSubTitulosFormulario(titulo.id))
                {
                    Html = Html + "<tr><td colspan=\"3\" class=\"subtitulo\">" + subtitulo.nombre + "</td></tr>";
                    // subtitulo.numero_formulario is nullable; a subtitle without one throws here on
                    // .Value.
                    foreach (CampoDTO campo in FormularioGrillaBO.ObtenerCampos((int)subtitulo.numero_formulario.Value, condicionesEspeciales, false))
                    {
                        if (campo.tipo_dato == "lista")
                        {
                            Html = Html + "<tr><td colspan=\"3\" class=\"nombre-campo\">" + campo.nombre_tipo + "</td></tr>";
                            Html = Html + "<tr><td colspan=\"3\">" + CrearLista(campo.id) + "</td></tr>";
                        }
                        else if (campo.tipo_dato == "lista_dos")
                        {
                            Html = Html + "<tr><td colspan=\"3\" class=\"nombre-campo\">" + campo.nombre_tipo + "</td></tr>";
                            Html = Html + "<tr><td colspan=\"3\">" + CrearListaTipoDos(campo.id) + "</td></tr>";
                        }
                        else if (campo.tipo_dato == "lista_accionistas")
                        {
                            Html = Html + "<tr><td colspan=\"3\" class=\"nombre-campo\">" + campo.nombre_tipo + "</td></tr>";
                            // lista_accionistas shows the persons returned as checked for this
                            // field in a four-column table; an empty list leaves the cell blank.
                            Html = Html + "<tr><td colspan=\"3\">" + GenerarTablaPersonasChecklist(PersonaBO.ObtenerPersonasCheckeadas(campo.id)) + "</td></tr>";
                        }
                        else if (campo.tipo_dato == "malla")
                        {
                            Html = Html + "<tr><td colspan=\"3\" class=\"nombre-campo\">" + campo.nombre_tipo + "</td></tr>";
                            // malla inserts the grid built by GenerarTablaMallaSocietaria: the
                            // first shareholder table, then levels 1 to 4.
                            Html = Html + "<tr><td colspan=\"3\">" + GenerarTablaMallaSocietaria() + "</td></tr>";
                            // If list 21 has any records, its table is appended under a fixed
                            // heading right after the grid; with no records nothing is added.
                            if (FormularioListaBO.ObtenerRegistros(21).Count() > 0)
                            {
                                Html += "<tr><td colspan=\"3\" class=\"nombre-campo\">Modificación de la sociedad postulante</td></tr>";
                                Html = Html + "<tr><td colspan=\"3\">" + CrearLista(21) + "</td></tr>";
                            }
                        }

                        else if (campo.tipo_dato == "lista_personas")
                        {
                            Html = Html + "<tr><td colspan=\"3\" class=\"nombre-campo\">" + campo.nombre_tipo + "</td></tr>";
                            // lista_personas reads persons by the field's related field and field
                            // number, using 0 for either when null and 0 as the third argument.
                            // The empty title gives the table a blank first row.
                            Html = Html + "<tr><td colspan=\"3\">" + GenerarTablaPersonasMalla(PersonaBO.ObtenerPersonasPorNivel(campo.id_campo_relacionado ?? 0, campo.num_campo ?? 0, 0), "") + "</td></tr>";
                        }
                        else
                        {
                            Html = Html + "<tr><td class=\"nombre-campo\" >" + campo.nombre_tipo + "</td><td> : </td><td>" + CodificarHtml(campo.valor) + "</td></tr>";
                        }
                    }
                }
                // The collected rows are set as the inner markup of the tbody at once, replacing
                // whatever the pattern's tbody held.
                tabla.Select("tbody").Html(Html);
                informe.Body.AppendChild(tabla);
            }
            // After every form table, the attachments annex, the validation table and the file
            // validation table are appended in this fixed order, so they always close the report.
            informe.Body.AppendChild(CrearListaArchivos());
            informe.Body.AppendChild(CrearListaDeValidaciones());
            informe.Body.AppendChild(CrearListaDeValidacionesArchivos());
            return informe.ToString();
        }

        /// <summary>
        /// Encodes any value for insertion into markup. A null valor passes null through the ?.
        /// operator, which leaves an empty cell; other values are converted with ToString first,
        /// e.g. the number 5 becomes "5".
        /// </summary>
        internal static string CodificarHtml(object valor)
        {
            return WebUtility.HtmlEncode(valor?.ToString());
        }

        /// <summary>
        /// Renders a list as one header row plus one row per record and returns its outer markup.
        /// With id_registro 0 it reads the list's own headers and records. With a record id it
        /// reads the recursive headers and the records under that record, which is how a lista_rec
        /// column embeds a sub-table in each of its rows.
        /// </summary>
        private static string CrearLista(long id_lista, long id_registro = 0)
        {

            Element tabla = new Element(Parse.Tag.ValueOf("table"), "");
            tabla.AddClass("tabla_listas");
            Element thead = new Element(Parse.Tag.ValueOf("thead"), "");
            Element hrowhead = new Element(Parse.Tag.ValueOf("tr"), "");

            List<ListaEncabezadoDTO> encabezados = new List<ListaEncabezadoDTO>();
            // id_registro 0 marks a top-level list; any other value marks a nested call from a
            // lista_rec column.
            if (id_registro == 0)
            {
                encabezados = FormularioListaBO.ObtenerEncabezados(id_lista, false);
            }
            else
            {
                encabezados = FormularioListaBO.ObtenerEncabezadosRecursivos(id_lista, false);
            }

            foreach (ListaEncabezadoDTO encabezado in encabezados)
            {
                Element th = new Element(Parse.Tag.ValueOf("th"), "");
                th.Text(encabezado.Nombre);
                hrowhead.AppendChild(th);
            }
            thead.AppendChild(hrowhead);
            tabla.AppendChild(thead);
            Element tbody = new Element(Parse.Tag.ValueOf("tbody"), "");
            List<RegistroDTO> RegistrosEnLista = new List<RegistroDTO>();

            if (id_registro == 0)
            {
                RegistrosEnLista = FormularioListaBO.ObtenerRegistros(id_lista);
            }
            else
            {
                RegistrosEnLista = FormularioListaBO.ObtenerRegistrosRecursivos(id_lista, id_registro);
            }

            foreach (RegistroDTO registro in RegistrosEnLista)
            {
                var row = new Element(Parse.Tag.ValueOf("tr"), "");
                int index = 0;
                // Values are matched to headers by position, so the n-th value uses the n-th
                // header, and each record must have no more values than there are headers.
                foreach (ValorDTO valor in registro.valores)
                {
                    ListaEncabezadoDTO encabezado = encabezados.ElementAt(index);
                    var td = new Element(Parse.Tag.ValueOf("td"), "");
                    if (encabezado.tipo == "comborelacionado")
                    {
                        long id_registro_relacionado = 0;
                        // A value that is not a number leaves id_registro_relacionado at 0, so it
                        // shows No Aplica just like an explicit 0.
                        long.TryParse(valor.valor, out id_registro_relacionado);
                        // A header without a related field number asks for field 0.
                        long num_campo_relacionado = encabezado.num_campo_relacionado ?? 0;
                        if (id_registro_relacionado == 0)
                        {
                            td.Text("No Aplica");
                        }
                        else
                        {
                            try
                            {
                                // The cell shows the related record's value for the header's field
                                // number, e.g. a stored value of "42" looks up field
                                // num_campo_relacionado of record 42.
                                td.Text(FormularioListaBO.ObtenerValorCampoRelacionado(id_registro_relacionado, num_campo_relacionado));
                            }
                            catch (Exception)
                            {
                                // On a lookup failure the cell stays empty, and index still
                                // advances, so the following values keep their own headers.
                            }
                        }
                    }

                    else if (encabezado.tipo == "comboboxpersonas")
                    {
                        long id_persona = 0;
                        // Non-numeric and zero ids both show the placeholder text and skip the
                        // person lookup.
                        long.TryParse(valor.valor, out id_persona);
                        if (id_persona == 0)
                        {
                            td.Text("Sin información.");
                        }
                        else
                        {
                            try
                            {
                                PersonaDTO persona = PersonaBO.ObtenerPersona(id_persona);
                                // Only the person's identificador goes into the cell.
                                td.Text(persona.identificador);
                            }
                            catch (Exception)
                            {
                                // Same as above: a person that is no longer there leaves this cell
                                // empty.
                            }
                        }

                    }
                    else if (encabezado.tipo == "lista_rec")
                    {
                        // lista_rec nests a full table in the cell by calling CrearLista again
                        // with this header's id and the current record's id, one level of
                        // recursion per nested header. td.Html parses the returned markup instead
                        // of escaping it.
                        td.Html(CrearLista(encabezado.id, registro.id));
                    }
                    else
                    {
                        // Text stores the value as a text node, which is escaped on output, so no
                        // CodificarHtml call is needed here.
                        td.Text(valor.valor);
                    }
                    row.AppendChild(td);
                    ++index;
                }
                tbody.AppendChild(row);
            }
            tabla.AppendChild(tbody);
            // OuterHtml includes the table tag itself, so callers get a complete table to splice
            // into their own markup.
            return tabla.OuterHtml();
        }

        /// <summary>
        /// Renders a list as name/value pairs. Each record gets its own tbody, with one two-cell
        /// row per value: the header name on the left and the value on the right. Related-record,
        /// person and lista_rec values are resolved as in CrearLista.
        /// </summary>
        private static string CrearListaTipoDos(long id_lista)
        {
            List<ListaEncabezadoDTO> encabezados = FormularioListaBO.ObtenerEncabezados(id_lista, false);

            // This layout has no header row.
            Element tablaPrincipal = new Element(Parse.Tag.ValueOf("div"), "");

            Element tabla = new Element(Parse.Tag.ValueOf("table"), "");
            tabla.AddClass("tabla_tipo_dos");


            // For a list with no records, no tbody is built and tabla is never appended, so the
            // result is an empty div.
            foreach (RegistroDTO registro in FormularioListaBO.ObtenerRegistros(id_lista))
            {
                Element tbody = new Element(Parse.Tag.ValueOf("tbody"), "");
                int index = 0;
                foreach (ValorDTO valor in registro.valores)
                {
                    ListaEncabezadoDTO encabezado = encabezados.ElementAt(index);
                    Element row = new Element(Parse.Tag.ValueOf("tr"), "");

                    row.AddClass("lista_tipo_dos_tr");

                    Element td1 = new Element(Parse.Tag.ValueOf("td"), "");
                    Element td2 = new Element(Parse.Tag.ValueOf("td"), "");

                    td1.Text(encabezado.Nombre).AddClass("lista_tipo_dos_td1");
                    td2.AddClass("lista_tipo_dos_td2");
                    if (encabezado.tipo == "comborelacionado")
                    {
                        long id_registro_relacionado = 0;
                        long.TryParse(valor.valor, out id_registro_relacionado);
                        // Unlike CrearLista, a zero or non-numeric related id shows the raw stored
                        // value instead of No Aplica, e.g. a stored text abc is printed as abc.
                        if (id_registro_relacionado == 0)
                        {
                            td2.Text(valor.valor);
                        }
                        else
                        {
                            try
                            {
                                td2.Text(FormularioListaBO.ObtenerValorCampoRelacionado(id_registro_relacionado, encabezado.num_campo_relacionado ?? 0));
                            }
                            catch (Exception)
                            {
                                // A failed lookup leaves the value empty; the row keeps its name
                                // cell and index still advances.
                            }
                        }
                    }
                    else if (encabezado.tipo == "comboboxpersonas")
                    {
                        long id_persona = 0;
                        long.TryParse(valor.valor, out id_persona);
                        if (id_persona == 0)
                        {
                            td2.Text("Sin información.");
                        }
                        else
                        {
                            try
                            {
                                // As in CrearLista, a failed person lookup leaves the value cell
                                // empty while the name cell is still written.
                                PersonaDTO persona = PersonaBO.ObtenerPersona(id_persona);
                                td2.Text(persona.identificador);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (encabezado.tipo == "lista_rec")
                    {
                        td2.Html(CrearLista(encabezado.id, registro.id));
                    }
                    else
                    {
                        td2.Text(valor.valor);
                    }

                    // The name cell is appended first and the value cell second, so each row reads
                    // header, then value.
                    row.AppendChild(td1);
                    row.AppendChild(td2);
                    ++index;

                    tbody.AppendChild(row);
                }
                tabla.AppendChild(tbody);

                tablaPrincipal.AppendChild(tabla);
            }
            return tablaPrincipal.OuterHtml();
        }

        /// <summary>
        /// Builds the attachments annex. For each file catalog it adds one row per file in that
        /// catalog, showing the catalog name, file name, size, stored hash and whether the file is
        /// found on disk. The file table is then wrapped in a one-cell TablaReporte table with a
        /// fixed heading.
        /// </summary>
        private static Element CrearListaArchivos()
        {
            // The outer table shares the tabla_listas class with the tables CrearLista builds.
            Element tabla = NSoupClient.Parse("<table><thead><tr><th>Tipo de Archivo</th><th>Nombre Archivo</th><th>Tamaño</th><th>Hash</th><th>Check</th></tr></thead><tbody></tbody></table>").Select("table").First;
            tabla.AddClass("tabla_listas");
            var tbody = tabla.Select("tbody").First;
            foreach (var CatalogoArchivo in FormularioAdjuntarBO.ObtenerTodosLosArchivos())
            {
                List<ArchivoDTO> Archivos = FormularioAdjuntarBO.ObtenerArchivosPorCatalogo(CatalogoArchivo.id);
                foreach (var archivo in Archivos)
                {
                    // Each row is parsed inside a table and a tbody so the parser keeps it as a tr
                    // element, which Select("tr").First then takes out.
                    Element row = NSoupClient.Parse("<table><tbody><tr><td></td><td></td><td></td><td></td><td></td></tr></tbody></table>").Select("tr").First;
                    row.Select("td").Eq(0).Html(CatalogoArchivo.nombre_archivo);
                    row.Select("td").Eq(1).Text(archivo.nombre_archivo);
                    // The size is written with its default ToString formatting and no unit.
                    row.Select("td").Eq(2).Html(archivo.tamaño.ToString());
                    row.Select("td").Eq(3).Html(archivo.md5);
                    try
                    {
                        // A relative name is checked against the current working directory, an
                        // absolute one as it is: S found, N missing, E when the check throws, e.g.
                        // for a name with invalid path characters.
                        row.Select("td").Eq(4).Html(File.Exists(Path.Combine(Environment.CurrentDirectory, archivo.nombre_archivo)) ? "S" : "N");
                    }
                    catch (Exception)
                    {
                        row.Select("td").Eq(4).Html("E");
                    }

                    tbody.AppendChild(row);
                }
            }
            // Wrapping the file table in a TablaReporte table with a nombre_formulario heading
            // cell gives the annex the same heading classes as the form tables.
            Element tablaReporte = NSoupClient.Parse("<table class=\"TablaReporte\"><thead><tr><th colspan=\"3\" class=\"nombre_formulario\">ANEXO: LISTA DE ARCHIVOS ADJUNTOS</th></tr></thead><tbody><tr><td colspan=\"3\" class=\"lista_archivos\"></td></tr></tbody></table>").Select("table").First;
            tablaReporte.Select(".lista_archivos").First.AppendChild(tabla);
            return tablaReporte;
        }

        /// <summary>
        /// Builds one table whose single tbody holds two sections. First come required-field checks
        /// for each form number from FormularioGrillaBO, then validation remarks for each form
        /// number from ValidacionesBO. Each section opens with a fixed title row, and each form
        /// adds its own title row followed by its messages or a Sin observaciones row.
        /// </summary>
        private static Element CrearListaDeValidaciones()
        {
            var tabla = new Element(Parse.Tag.ValueOf("table"), "");
            var Tbody = new Element(Parse.Tag.ValueOf("tbody"), "");
            GenerarTituloValidaciones(Tbody, 0, "LISTA DE CAMPOS REQUERIDOS:");
            // The two loops walk separate number sources, so the two sections do not have to list
            // the same forms.
            foreach (long numero_formulario in FormularioGrillaBO.ObtenerNumerosDeFormulario())
            {
                GenerarTituloValidaciones(Tbody, numero_formulario);
                GenerarTablaValidaciones(Tbody, ValidacionesBO.ObtenerValidacionesDeCamposRequeridos(numero_formulario));
            }
            GenerarTituloValidaciones(Tbody, 0, "LISTA DE VALIDACIÓNES:");
            foreach (long numero_formulario in ValidacionesBO.ObtenerNumerosDeFormulario())
            {
                GenerarTituloValidaciones(Tbody, numero_formulario);
                GenerarTablaValidaciones(Tbody, ValidacionesBO.ObtenerObservacionesValidaciones(numero_formulario));
            }
            tabla.AppendChild(Tbody);
            tabla.AddClass("tabla_validaciones");
            return tabla;
        }
        /// <summary>
        /// Appends one row per message to the given tbody: a cell with a warning image, then the
        /// message as escaped text. An empty list gets a single two-column Sin observaciones row
        /// instead, so every title is followed by at least one row.
        /// </summary>
        public static void GenerarTablaValidaciones(Element Tbody, List<string> Validaciones)
        {
            if (Validaciones.Count > 0)
            {
                foreach (var validacion in Validaciones)
                {
                    var tr = new Element(Parse.Tag.ValueOf("tr"), "");
                    var td1 = new Element(Parse.Tag.ValueOf("td"), "");
                    var td2 = new Element(Parse.Tag.ValueOf("td"), "");
                    td1.AddClass("td_warn_sign");
                    Element Img = new Element(Parse.Tag.ValueOf("img"), "");
                    Img.Attr("src", Utils.WarningSignPNG);
                    td1.AppendChild(Img);
                    td2.Text(validacion);
                    tr.AppendChild(td1);
                    tr.AppendChild(td2);
                    Tbody.AppendChild(tr);
                }
            }
            else
            {
                var row = new Element(Parse.Tag.ValueOf("tr"), "");
                var td = new Element(Parse.Tag.ValueOf("td"), "").Attr("colspan", "2").Text("Sin observaciones");
                row.AppendChild(td);
                Tbody.AppendChild(row);
            }
        }

        /// <summary>
        /// Appends one full-width title row. A nonzero num_formulario is looked up first among the
        /// form titles and then among all subtitles; 0 uses tit instead.
        /// </summary>
        public static void GenerarTituloValidaciones(Element Tbody, long num_formulario, string tit = "")
        {
            string Titulo = "";

            if (num_formulario != 0)
            {
                // When several titles share the number, FirstOrDefault takes the first one.
                var Formulario = FormularioGrillaBO.ObtenerTitulosFormulario().Where(f => f.numero_formulario == num_formulario).FirstOrDefault();

                if (Formulario == null)
                {
                    var Subtitulo = FormularioGrillaBO.ObtenerTodosSubTitulosFormulario().Where(s => s.numero_formulario == num_formulario).FirstOrDefault();
                    Titulo = Subtitulo.nombre;
                }
                else
                {
                    Titulo = Formulario.titulo;
                }
            }
            else
            {
                Titulo = tit;
            }

            // An empty name on the matched title or subtitle falls back here too, as does a call
            // with 0 and no tit.
            if (String.IsNullOrEmpty(Titulo))
            {
                Titulo = "Otras observaciones";
            }

            var row = new Element(Parse.Tag.ValueOf("tr"), "");
            var td = new Element(Parse.Tag.ValueOf("td"), "").Attr("colspan", "2").AddClass("titulo-validaciones").Text(Titulo);
            row.AppendChild(td);
            Tbody.AppendChild(row);
        }
        /// <summary>
        /// Lays out the grid as a one-column table. The first row holds the persons from
        /// ObtenerPersonasPorNivel(0, 1) under the heading Accionistas Sociedad Postulante. It is
        /// followed by one row per level from 1 to 4, each built by Tablanivel. If the first list
        /// is empty, its cell stays blank because GenerarTablaPersonasMalla returns an empty
        /// string.
        /// </summary>
        public static string GenerarTablaMallaSocietaria()
        {

            Element tabla = new Element(Parse.Tag.ValueOf("table"), "");
            var Tbody = new Element(Parse.Tag.ValueOf("tbody"), "");

            var accionistas = PersonaBO.ObtenerPersonasPorNivel(0, 1);

            var row = new Element(Parse.Tag.ValueOf("tr"), "");
            var cell = new Element(Parse.Tag.ValueOf("td"), "");
            cell.Html(GenerarTablaPersonasMalla(accionistas, "Accionistas Sociedad Postulante"));

            row.AppendChild(cell);

            Tbody.AppendChild(row);
            // Levels are fixed at four. Tablanivel for level n reads the type-8 persons of level
            // n-1, so type-8 persons found at level 4 get no tables of their own here.
            foreach (long nivel in new long[] { 1, 2, 3, 4 })
            {
                var row2 = new Element(Parse.Tag.ValueOf("tr"), "");
                var cell2 = new Element(Parse.Tag.ValueOf("td"), "");
                cell2.Html(Tablanivel(nivel));
                row2.AppendChild(cell2);
                Tbody.AppendChild(row2);
            }
            tabla.AppendChild(Tbody);
            return tabla.OuterHtml();
        }
        /// <summary>
        /// Returns the markup for one level of the grid. For each person of role 1 at level nivel-1
        /// whose tipo_persona is 8, it adds four nested tables for roles 1 to 4 at level nivel,
        /// titled Accionistas, Gerentes, Directores and Apoderados de plus the encoded name. Role
        /// lists that come back empty add rows with blank cells.
        /// </summary>
        public static string Tablanivel(long nivel)
        {
            string tabla = "<table>";
            if (nivel == 1)
            {
                // Only level 1 gets the unidentified-percentage row: 100 minus PorcentajeTotal,
                // floored at 0. For example, a total of 85.5 shows 14.5% and a total of 120 shows
                // 0%; the current culture decides the decimal mark.
                double totalporcentaje = PersonaBO.PorcentajeTotal();
                double percentaje;

                if (totalporcentaje > 100)
                {
                    percentaje = 0;
                }
                else
                {
                    percentaje = 100 - totalporcentaje;
                }
                tabla = tabla + "<tr><td> Porcentaje accionistas no identificados: " + percentaje.ToString() + "% </td></tr>";

            }
            // The third argument passed to ObtenerPersonasPorNivel below is persona.id, so the
            // four role tables are read separately for each person.
            var AccionistasLastLvl = PersonaBO.ObtenerPersonasPorNivel(nivel - 1, 1).Where(per => per.tipo_persona == 8).ToList();
            foreach (var persona in AccionistasLastLvl)
            {
                tabla = tabla + "<tr><td> " + GenerarTablaPersonasMalla(PersonaBO.ObtenerPersonasPorNivel(nivel, 1, persona.id), "Accionistas de " + CodificarHtml(persona.nombre)) + " </td></tr>";
                tabla = tabla + "<tr><td> " + GenerarTablaPersonasMalla(PersonaBO.ObtenerPersonasPorNivel(nivel, 2, persona.id), "Gerentes de " + CodificarHtml(persona.nombre)) + " </td></tr>";
                tabla = tabla + "<tr><td> " + GenerarTablaPersonasMalla(PersonaBO.ObtenerPersonasPorNivel(nivel, 3, persona.id), "Directores de " + CodificarHtml(persona.nombre)) + " </td></tr>";
                tabla = tabla + "<tr><td> " + GenerarTablaPersonasMalla(PersonaBO.ObtenerPersonasPorNivel(nivel, 4, persona.id), "Apoderados de " + CodificarHtml(persona.nombre)) + " </td></tr>";
            }

            tabla += "</table>";

            return tabla;
        }
        /// <summary>
        /// Builds a person table as a string, with a title row and 13 header columns. An empty list
        /// returns an empty string, without even the title. Person fields are HTML-encoded, but the
        /// title is inserted as given, so callers encode any names they put into it, as Tablanivel
        /// does.
        /// </summary>
        public static string GenerarTablaPersonasMalla(List<PersonaDTO> personas, string titulo)
        {
            string gerenteApoderado = "";
            if (personas.Count == 0)
            {
                return "";
            }

            string html_tabla = "<table>";
            html_tabla = html_tabla + "<tr><td colspan=\"16\">" + titulo + "</td></tr>";
            html_tabla = html_tabla + "<tr><td class=\"header_lista\">Número identificación</td>" +
                                                "<td class=\"header_lista\">Tipo identificación</td>" +
                                                "<td class=\"header_lista\">Nombre</td>" +
                                                "<td class=\"header_lista\">Tipo de persona</td>" +
                                                "<td class=\"header_lista\">Porcentaje en la sociedad</td>" +
                                                "<td class=\"header_lista\">Porcentaje en la sociedad postulante</td>" +
                                                "<td class=\"header_lista\">Domicilio</td>" +
                                                "<td class=\"header_lista\">Es controlador</td>" +
                                                "<td class=\"header_lista\">Nacionalidad</td>" +
                                                "<td class=\"header_lista\">Residencia</td>" +
                                                "<td class=\"header_lista\">Fecha de nacimiento</td>" +
                                                "<td class=\"header_lista\">Estado Civil</td>" +
                                                "<td class=\"header_lista\">Profesión</td>" +
                                                "</tr>";
            foreach (PersonaDTO per in personas)
            {
                // A role note is added in parentheses after the person type only when
                // gerente_apoderado is non-empty, e.g. X becomes " (X)"; null and empty both add
                // nothing.
                gerenteApoderado = per.gerente_apoderado == null ? "" : per.gerente_apoderado;
                gerenteApoderado = gerenteApoderado != "" ? " (" + CodificarHtml(gerenteApoderado) + ")" : "";
                // Percentages use the default ToString with a % sign, so the current culture
                // decides the decimal mark. Only es_controlador equal to 1 reads Sí; any other
                // value, including 0, reads No.
                html_tabla = html_tabla + "<tr>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.numero_identificacion) + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.tipo_identificacion) + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.nombre) + "</td>" +
                                                "<td class=\"td_listas\">" + Utils.ObtenerTipoPersona(per.tipo_persona) + gerenteApoderado + "</td>" +
                                                "<td class=\"td_listas\">" + per.porcentaje.ToString() + "% </td>" +
                                                "<td class=\"td_listas\">" + per.porcentaje_absoluto.ToString() + "% </td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.domicilio) + "</td>" +
                                                "<td class=\"td_listas\">" + (per.es_controlador == 1 ? "Sí" : "No") + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.pais_nacionalidad) + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.pais_residencia) + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.fecha_nacimiento) + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.estado_civil) + "</td>" +
                                                "<td class=\"td_listas\">" + CodificarHtml(per.profesion) + "</td>" +
                                    "</tr>";
            }
            html_tabla = html_tabla + "</table>";

            return html_tabla;

        }

        /// <summary>
        /// Shorter person table with only identification, name and person type. An empty list
        /// returns an empty string, so the enclosing cell stays blank.
        /// </summary>
        public static string GenerarTablaPersonasChecklist(List<PersonaDTO> personas)
        {
            if (personas.Count == 0)
            {
                return "";
            }

            string html_tabla = "<table>";
            html_tabla = html_tabla + "<tr>" +
                                        "<td class=\"header_lista\">Número identificación</td>" +
                                        "<td class=\"header_lista\">Tipo identificación</td>" +
                                        "<td class=\"header_lista\">Nombre</td>" +
                                        "<td class=\"header_lista\">Tipo de persona</td>" +
                                        "</tr>";
            foreach (PersonaDTO per in personas)
            {
                html_tabla = html_tabla + "<tr>" +
                                    "<td class=\"td_listas\">" + CodificarHtml(per.numero_identificacion) + "</td>" +
                                    "<td class=\"td_listas\">" + CodificarHtml(per.tipo_identificacion) + "</td>" +
                                    "<td class=\"td_listas\">" + CodificarHtml(per.nombre) + "</td>" +
                                    "<td class=\"td_listas\">" + Utils.ObtenerTipoPersona(per.tipo_persona) + "</td></tr>";
            }
            html_tabla = html_tabla + "</table>";

            return html_tabla;

        }

        /// <summary>
        /// Converts the markup to PDF bytes with OpenHtmlToPdf and writes them to Path, replacing
        /// any existing file. The centre footer shows page X of Y, with [page] and [topage] filled
        /// per page by the converter; footer goes on the left, with fixed margins all round. Inside
        /// this method the parameter Path hides System.IO.Path, so path helpers need the full name
        /// here.
        /// </summary>
        public static void GenerarPDF(string Path, string html, string footer)
        {
            var pdf = Pdf
            .From(html)
            .WithObjectSetting("footer.center", "Pagina [page] de [topage]")
            .WithObjectSetting("footer.right", "Firma")
            .WithObjectSetting("footer.left", footer)
            .WithGlobalSetting("documentTitle", "Titulo de prueba")
            .WithGlobalSetting("margin.top", "1cm")
            .WithGlobalSetting("margin.bottom", "1.5cm")
            .WithGlobalSetting("margin.left", "1cm")
            .WithGlobalSetting("margin.right", "1cm")
            .Content();

            File.WriteAllBytes(Path, pdf);
        }

        /// <summary>
        /// Writes the markup to Path exactly as given, replacing any existing file;
        /// File.WriteAllText uses UTF-8 without a byte order mark.
        /// </summary>
        public static void GenerarHTML(string Path, string html, string footer)
        {
            File.WriteAllText(Path, html);
        }

        /// <summary>
        /// Builds the last table of the report: one fixed title row, followed by the file
        /// validation messages or a single Sin observaciones row when there are none.
        /// </summary>
        private static Element CrearListaDeValidacionesArchivos()
        {
            Element tabla = new Element(Parse.Tag.ValueOf("table"), "");
            var Tbody = new Element(Parse.Tag.ValueOf("tbody"), "");
            GenerarTituloValidaciones(Tbody, 0, "VALIDACIÓN DE ARCHIVOS:");
            GenerarTablaValidaciones(Tbody, ValidacionesBO.ObtenerValidacionesArchivos());
            tabla.AppendChild(Tbody);
            tabla.AddClass("tabla_archivos");
            return tabla;
        }
    }
}
