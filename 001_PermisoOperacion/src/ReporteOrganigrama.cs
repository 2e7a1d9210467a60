/*
 * Builds HTML report fragments from form, person, attached-file and validation data, and turns
 * finished HTML into a landscape PDF. GenerarReporte loads an HTML template and lifts its first
 * table out. It fills that table's tbody with the shareholder tree from CrearListaOrganigrama1 and
 * appends the table back to the body. The other helpers build list tables, attached-file tables,
 * validation tables and shareholding tables, either as NSoup element trees or by string
 * concatenation. No state is shared between calls: each method queries the business-object layer
 * afresh, so output reflects the stored data at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NSoup;
using NSoup.Nodes;
using NSoup.Parse;
using OpenHtmlToPdf;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacion
{
    /// <summary>
    /// Every member is static, so the class is used without creating an instance.
    /// </summary>
    public class ReporteOrganigrama
    {

        /// <summary>
        /// Returns the whole report document as an HTML string; it writes no PDF itself, and a
        /// caller can pass the result to GenerarPDF. The template path is relative, so
        /// File.ReadAllText resolves it against the process's current directory, and a missing file
        /// throws before any data is queried.
        /// </summary>
        public static string GenerarReporte()
        {
            var nombrePDF = FormularioGrillaBO.ObtenerCampo(5).valor;


            Document doc = NSoup.NSoupClient.Parse(System.IO.File.ReadAllText(@"Informe/BaseInformeOrganigrama.html"));

            // The first table's outer markup is saved as text before the table is removed, so the
            // same structure can be rebuilt, filled and appended again at the end.
            string tabla = doc.Select("table").First.ToString();

            // Removing the original keeps the filled copy from appearing twice, and moves the
            // table to the end of the body rather than its first position.
            doc.Select("table").First.Remove();


            string tbody = "";

            // Re-parsing the saved markup gives a detached table element that can be filled and
            // re-attached. If the template has no table, the First call above fails before this
            // line is reached.
            Element table = NSoup.NSoupClient.Parse(tabla).Select("table").FirstOrDefault();

            // The whole tree goes into one row whose single cell spans three columns. With no
            // top-level shareholders, CrearListaOrganigrama1 returns an empty string and the cell
            // stays empty.
            tbody += "<tr><td colspan=\"3\">" + CrearListaOrganigrama1() + "</td></tr>";

            // Html replaces whatever rows the template's tbody held with the single row built
            // above.
            table.Select("tbody").Html(tbody);

            // AppendChild puts the filled table after any other content of the template body.
            doc.Body.AppendChild(table);

            return doc.ToString();

        }

        /// <summary>
        /// Renders one list as an HTML table with a header cell for each column definition and a
        /// row for each record. When id_registro is 0 it uses the list's own headers and records;
        /// otherwise it uses the recursive variants tied to that record id. A lista_rec column
        /// calls CrearLista again with the column's id and the current record id, so nested lists
        /// become nested tables inside a cell.
        /// </summary>
        private static string CrearLista(long id_lista, long id_registro = 0)
        {
            Element tabla = new Element(Tag.ValueOf("table"), "");
            tabla.AddClass("tabla_listas");

            Element thead = new Element(Tag.ValueOf("thead"), "");

            Element tr = new Element(Tag.ValueOf("tr"), "");


            // The same header list later decides how each value is rendered, so headers and values
            // must come back in the same order.
            List<ListaEncabezadoDTO> encabezados = id_registro == 0 ? FormularioListaBO.ObtenerEncabezados(id_lista, false) : FormularioListaBO.ObtenerEncabezadosRecursivos(id_lista, false);

            foreach (ListaEncabezadoDTO encabezado in encabezados)
            {
                Element th = new Element(Tag.ValueOf("th"), "");
                th.Text(encabezado.Nombre);
                tr.AppendChild(th);
            }

            thead.AppendChild(tr);
            tabla.AppendChild(thead);

            Element tbody = new Element(Tag.ValueOf("tbody"), "");

            List<RegistroDTO> registros = id_registro == 0 ? FormularioListaBO.ObtenerRegistros(id_lista) : FormularioListaBO.ObtenerRegistrosRecursivos(id_lista, id_registro);

            foreach (RegistroDTO registro in registros)
            {

                Element tr_cuerpo = new Element(Tag.ValueOf("tr"), "");

                var j = 0;
                // Values are paired with headers by position j. A record with more values than
                // headers makes ElementAt throw ArgumentOutOfRangeException; a record with fewer
                // values leaves its row short.
                foreach (ValorDTO valor in registro.valores)
                {
                    var encabezado = encabezados.ElementAt(j);

                    Element td = new Element(Tag.ValueOf("td"), "");

                    // A comborelacionado value holds the id of a related record, and the cell
                    // shows a field of that record instead of the raw id.
                    if (encabezado.tipo == "comborelacionado")
                    {


                        long id = 0;

                        // TryParse leaves id at 0 for empty or non-numeric text, so "" or "abc"
                        // show "No Aplica", while "42" triggers a lookup for 42.
                        long.TryParse(valor.valor, out id);


                        if (id == 0)
                        {
                            td.Text("No Aplica");
                        }
                        else
                        {
                            try
                            {
                                // A missing related field id falls back to 0.
                                td.Text(FormularioListaBO.ObtenerValorCampoRelacionado(id, encabezado.num_campo_relacionado ?? 0));

                            }
                            catch (Exception)
                            {
                                // A failed lookup leaves the cell empty, and j still advances.
                            }
                        }

                    }
                    else if (encabezado.tipo == "comboboxpersonas")
                    {
                        // A comboboxpersonas value holds a person id. An id of 0 or unparsable
                        // text shows "Sin información."; any other id shows the person's
                        // identificador.
                        long id = 0;

                        long.TryParse(valor.valor, out id);

                        if (id == 0)
                        {
                            td.Text("Sin información.");
                        }
                        else
                        {
                            try
                            {
                                var persona = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersona(id);

                                td.Text(persona.identificador);
                            }
                            catch (Exception)
                            {
                                // A failed lookup leaves the cell empty, and j still advances.
                            }
                        }

                    }
                    else if (encabezado.tipo == "lista_rec")
                    {
                        // Html is used rather than Text, so the nested table markup becomes child
                        // elements instead of escaped text.
                        td.Html(CrearLista(encabezado.id, registro.id));
                    }
                    else
                    {
                        // Text escapes the stored value, so any markup in the data is shown
                        // literally.
                        td.Text(valor.valor);
                    }


                    tr_cuerpo.AppendChild(td);
                    // j advances for every value, including one whose lookup failed, which keeps
                    // the following values paired with the right headers.
                    j++;
                }

                tbody.AppendChild(tr_cuerpo);
            }

            tabla.AppendChild(tbody);

            // OuterHtml includes the table tag itself, which is why callers insert the result with
            // Html.
            return tabla.OuterHtml();
        }

        /// <summary>
        /// Builds an annex that lists every attached file grouped by catalogue type, wrapped in an
        /// outer report table with a fixed title. Each file row has type name, file name, size,
        /// hash and a presence check.
        /// </summary>
        private static Element CrearListaArchivos()
        {
            // The header row is parsed from a literal, so the inner table always starts with the
            // same five column titles.
            Element tabla = NSoup.NSoupClient.Parse("<table><thead><tr><th>Tipo de Archivo</th><th>Nombre Archivo</th><th>Tamaño</th><th>Hash</th><th>Check</th></tr></thead><tbody></tbody></table>").Select("table").First;

            tabla.AddClass("tabla_listas");

            Element tbody = tabla.Select("tbody").First;

            // Files are then queried once per type, so the number of queries grows with the number
            // of types.
            var tipos = FormularioAdjuntarBO.ObtenerTodosLosArchivos();

            foreach (var tipo in tipos)
            {
                var archivos = FormularioAdjuntarBO.ObtenerArchivosPorCatalogo(tipo.id);

                foreach (ArchivoDTO archivo in archivos)
                {
                    // Each row is parsed inside a table wrapper because an HTML parser drops a
                    // bare tr found outside a table. The row always starts with exactly five empty
                    // cells for Eq(0) to Eq(4).
                    Element tr_cuerpo = NSoup.NSoupClient.Parse("<table><tbody><tr><td></td><td></td><td></td><td></td><td></td></tr></tbody></table>").Select("tr").First;

                    // The file name is set as text, so it is escaped; the type name, size and
                    // hash are inserted as markup.
                    tr_cuerpo.Select("td").Eq(0).Html(tipo.nombre_archivo);
                    tr_cuerpo.Select("td").Eq(1).Text(archivo.nombre_archivo);
                    tr_cuerpo.Select("td").Eq(2).Html(archivo.tamaño.ToString());
                    tr_cuerpo.Select("td").Eq(3).Html(archivo.md5);
                    try
                    {
                        // The check cell shows S when a file with that name exists in the
                        // process's current directory and N when it does not.
                        tr_cuerpo.Select("td").Eq(4).Html(System.IO.File.Exists(Environment.CurrentDirectory + "/" + archivo.nombre_archivo) ? "S" : "N");
                    }
                    catch (Exception)
                    {

                        // E marks a row whose existence check threw, so one bad name does not stop
                        // the rest of the list.
                        tr_cuerpo.Select("td").Eq(4).Html("E");
                    }


                    tbody.AppendChild(tr_cuerpo);
                }
            }


            // The outer table's single cell, found by its lista_archivos class, is where the inner
            // file table is attached.
            Element tablaReporte = NSoup.NSoupClient.Parse("<table class=\"TablaReporte\"><thead><tr><th colspan=\"3\" class=\"nombre_formulario\">ANEXO: LISTA DE ARCHIVOS ADJUNTOS</th></tr></thead><tbody><tr><td colspan=\"3\" class=\"lista_archivos\"></td></tr></tbody></table>").Select("table").First;


            tablaReporte.Select(".lista_archivos").First.AppendChild(tabla);


            return tablaReporte;
        }

        /// <summary>
        /// Renders a list vertically: for each record, a two-column table of field name and value,
        /// all wrapped in one div. Values follow the same type rules as CrearLista, except that a
        /// comborelacionado value with id 0 shows the raw stored text instead of "No Aplica".
        /// Nested lista_rec columns still use CrearLista, so their records appear as horizontal
        /// tables inside the value cell.
        /// </summary>
        private static string CrearListaTipoDos(long id_lista)
        {
            List<ListaEncabezadoDTO> encabezados = FormularioListaBO.ObtenerEncabezados(id_lista, false);

            Element div = new Element(Tag.ValueOf("div"), "");

            List<RegistroDTO> registros = FormularioListaBO.ObtenerRegistros(id_lista);

            foreach (RegistroDTO registro in registros)
            {


                Element tabla = new Element(Tag.ValueOf("table"), "");
                tabla.AddClass("tabla_tipo_dos");

                Element thead = new Element(Tag.ValueOf("thead"), "");

                Element tr = new Element(Tag.ValueOf("tr"), "");



                // Every record table repeats the same fixed pair of header titles.
                string[] datos = { "Nombre Campo", "Valor" };

                foreach (string encabezado in datos)
                {
                    Element th = new Element(Tag.ValueOf("th"), "");
                    th.Text(encabezado);
                    tr.AppendChild(th);
                }

                thead.AppendChild(tr);
                tabla.AppendChild(thead);

                Element tbody = new Element(Tag.ValueOf("tbody"), "");



                var j = 0;
                foreach (ValorDTO valor in registro.valores)
                {
                    // Pairing is by position, as in CrearLista: value j is shown beside header j's
                    // name, and extra values beyond the header count make ElementAt throw.
                    var encabezado = encabezados.ElementAt(j);

                    Element tr_cuerpo = new Element(Tag.ValueOf("tr"), "");

                    tr_cuerpo.AddClass("lista_tipo_dos_tr");

                    Element nombre = new Element(Tag.ValueOf("td"), "");
                    Element td = new Element(Tag.ValueOf("td"), "");


                    // Text returns the element it was called on, so AddClass here marks the name
                    // cell.
                    nombre.Text(encabezado.Nombre).AddClass("lista_tipo_dos_td1");
                    td.AddClass("lista_tipo_dos_td2");

                    if (encabezado.tipo == "comborelacionado")
                    {
                        long id = 0;

                        long.TryParse(valor.valor, out id);

                        if (id == 0)
                        {
                            // With no usable id the raw value is shown, so an empty value leaves
                            // an empty cell.
                            td.Text(valor.valor);
                        }
                        else
                        {
                            try
                            {
                                td.Text(FormularioListaBO.ObtenerValorCampoRelacionado(id, encabezado.num_campo_relacionado ?? 0));

                            }
                            catch (Exception)
                            {
                                // A failed lookup leaves the cell empty, and j still advances.
                            }
                        }

                    }
                    else if (encabezado.tipo == "comboboxpersonas")
                    {
                        long id = 0;

                        long.TryParse(valor.valor, out id);

                        if (id == 0)
                        {
                            td.Text("Sin información.");
                        }
                        else
                        {
                            try
                            {
                                var persona = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersona(id);

                                td.Text(persona.identificador);
                            }
                            catch (Exception)
                            {
                                // A failed lookup leaves the cell empty, and j still advances.
                            }
                        }

                    }
                    else if (encabezado.tipo == "lista_rec")
                    {
                        td.Html(CrearLista(encabezado.id, registro.id));
                    }
                    else
                    {
                        td.Text(valor.valor);
                    }


                    tr_cuerpo.AppendChild(nombre);
                    tr_cuerpo.AppendChild(td);


                    // j advances even when a lookup failed, keeping later values aligned with
                    // their headers.
                    j++;

                    tbody.AppendChild(tr_cuerpo);
                }

                tabla.AppendChild(tbody);


                div.AppendChild(tabla);

            }

            // The result is the div's outer markup holding one table for each record, or an empty
            // div when there are no records.
            return div.OuterHtml();
        }

        /// <summary>
        /// Builds one validation table with two sections: required-field checks first, then the
        /// other validation messages. Each section starts with a fixed title row and is then split
        /// by form number, with a form title row followed by that form's messages. Every form group
        /// gets at least one row, because an empty message list produces a "Sin observaciones" row.
        /// </summary>
        private static Element CrearListaDeValidaciones()
        {
            Element tabla = new Element(Tag.ValueOf("table"), "");
            Element tbody = new Element(Tag.ValueOf("tbody"), "");


            // Passing 0 as the form number makes GenerarTituloValidaciones use the given text as
            // the title.
            GenerarTituloValidaciones(tbody, 0, "LISTA DE CAMPOS REQUERIDOS:");

            var numeros_formulario = FormularioGrillaBO.ObtenerNumerosDeFormulario();

            foreach (long numero_formulario in numeros_formulario)
            {
                GenerarTituloValidaciones(tbody, numero_formulario);
                GenerarTablaValidaciones(tbody, ValidacionesBO.ObtenerValidacionesDeCamposRequeridos(numero_formulario));
            }

            GenerarTituloValidaciones(tbody, 0, "LISTA DE VALIDACIÓNES:");


            // The second section takes its form numbers from the validations layer, not from the
            // form grid list used for the first section.
            var numeros_formulario_validaciones = ValidacionesBO.ObtenerNumerosDeFormulario();

            foreach (long numero_formulario in numeros_formulario_validaciones)
            {
                GenerarTituloValidaciones(tbody, numero_formulario);
                GenerarTablaValidaciones(tbody, ValidacionesBO.ObtenerObservacionesValidaciones(numero_formulario));
            }


            tabla.AppendChild(tbody);

            tabla.AddClass("tabla_validaciones");

            return tabla;
        }

        /// <summary>
        /// Appends rows to the given tbody. Each message gets a row with a warning image cell and a
        /// text cell; an empty list instead gets a single two-column "Sin observaciones" row. A
        /// null list throws on Count.
        /// </summary>
        public static void GenerarTablaValidaciones(Element Tbody, List<string> Validaciones)
        {

            if (Validaciones.Count > 0)
            {
                foreach (string validacion in Validaciones)
                {
                    Element tr = new Element(Tag.ValueOf("tr"), "");
                    Element td1 = new Element(Tag.ValueOf("td"), "");
                    Element td2 = new Element(Tag.ValueOf("td"), "");


                    td1.AddClass("td_warn_sign");

                    Element warn = new Element(Tag.ValueOf("img"), "");

                    // The image source is taken from Utils.WarningSignPNG and set on the src
                    // attribute as it is.
                    warn.Attr("src", Utils.WarningSignPNG);



                    td1.AppendChild(warn);
                    // Text escapes the message, so it is shown literally in the cell.
                    td2.Text(validacion);


                    tr.AppendChild(td1);
                    tr.AppendChild(td2);

                    Tbody.AppendChild(tr);

                }
            }
            else
            {
                Element tr = new Element(Tag.ValueOf("tr"), "");
                Element td = new Element(Tag.ValueOf("td"), "").Attr("colspan", "2").Text("Sin observaciones");

                tr.AppendChild(td);

                Tbody.AppendChild(tr);
            }

        }

        /// <summary>
        /// Appends a title row spanning both columns. A non-zero form number looks up the form's
        /// main title and falls back to its subtitle name; 0 uses tit. If the result is null or
        /// empty, the title becomes "Otras observaciones", e.g. GenerarTituloValidaciones(tbody, 0)
        /// with the default tit.
        /// </summary>
        public static void GenerarTituloValidaciones(Element Tbody, long num_formulario, string tit = "")
        {
            string titulo = "";

            if (num_formulario != 0)
            {
                // The whole title list is fetched and filtered in memory on each call, and only
                // the first match is used.
                var titulo_predefinido = FormularioGrillaBO.ObtenerTitulosFormulario().Where(f => f.numero_formulario == num_formulario).FirstOrDefault();

                if (titulo_predefinido == null)
                {
                    // A form number needs either a title or a subtitle. With neither,
                    // FirstOrDefault yields null and reading nombre throws NullReferenceException.
                    titulo = FormularioGrillaBO.ObtenerTodosSubTitulosFormulario().Where(s => s.numero_formulario == num_formulario).FirstOrDefault().nombre;
                }
                else
                {
                    titulo = titulo_predefinido.titulo;
                }
            }
            else
            {
                titulo = tit;
            }

            if (string.IsNullOrEmpty(titulo))
            {
                titulo = "Otras observaciones";
            }


            Element tr = new Element(Tag.ValueOf("tr"), "");
            Element td = new Element(Tag.ValueOf("td"), "").Attr("colspan", "2").AddClass("titulo-validaciones").Text(titulo);

            tr.AppendChild(td);

            Tbody.AppendChild(tr);

        }
        /// <summary>
        /// Builds the shareholding structure as one outer table. The first row holds the persons
        /// returned for level 0, kind 1, and each of levels 1 to 4 then gets a row from Tablanivel,
        /// so nothing deeper than level 4 is rendered.
        /// </summary>
        public static string GenerarTablaMallaSocietaria()
        {
            Element tabla = new Element(Tag.ValueOf("table"), "");
            Element tbody = new Element(Tag.ValueOf("tbody"), "");


            // If this query returns no one, GenerarTablaPersonasMalla returns an empty string and
            // the first cell stays empty.
            List<PersonaDTO> accionistas = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonasPorNivel(0, 1);

            Element tr1 = new Element(Tag.ValueOf("tr"), "");
            Element td1 = new Element(Tag.ValueOf("td"), "");

            td1.Html(GenerarTablaPersonasMalla(accionistas, "Accionistas Sociedad Postulante"));

            tr1.AppendChild(td1);
            tbody.AppendChild(tr1);


            foreach (int nivel in new int[] { 1, 2, 3, 4 })
            {
                Element tr = new Element(Tag.ValueOf("tr"), "");
                Element td = new Element(Tag.ValueOf("td"), "");

                // Html parses the string table that Tablanivel returns, so it becomes child
                // elements of the cell.
                td.Html(Tablanivel(nivel));

                tr.AppendChild(td);
                tbody.AppendChild(tr);
            }

            tabla.AppendChild(tbody);

            return tabla.OuterHtml();
        }


        /// <summary>
        /// For one level, takes the persons of the level above whose tipo_persona is 2. For each of
        /// them it emits three sub-tables of that person's persons at this level, with kinds 1, 2
        /// and 3, titled Accionistas, Gerentes and Directores. For example, nivel 2 reads level-1
        /// persons and then queries level 2 three times for each of them. An empty query adds only
        /// an empty cell, because GenerarTablaPersonasMalla returns an empty string for an empty
        /// list.
        /// </summary>
        public static string Tablanivel(long nivel)
        {
            string table = "<table>";

            // Only level 1 gets the line with the unidentified-shareholder percentage, read from
            // ObtenerPorcentaje(1).
            if (nivel == 1)
            {
                PorcentajeDTO porcentaje = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPorcentaje(1);

                table += "<tr><td> Porcentaje accionistas no identificados: " + porcentaje.porcentajeFaltante.ToString() + "% </td></tr>";
            }

            // Three queries run for each matching person, on top of this one, so the number of
            // calls grows with the number of such persons.
            foreach (PersonaDTO persona in PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonasPorNivel(nivel - 1, 1).Where(per => per.tipo_persona == 2).ToList())
            {
                // Names are encoded before they go into the titles.
                table += "<tr><td> " + GenerarTablaPersonasMalla(PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonasPorNivel(nivel, 1, persona.id), "Accionistas de " + ReporteUtils.CodificarHtml(persona.nombre)) + " </td></tr>";
                table += "<tr><td> " + GenerarTablaPersonasMalla(PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonasPorNivel(nivel, 2, persona.id), "Gerentes de " + ReporteUtils.CodificarHtml(persona.nombre)) + " </td></tr>";
                table += "<tr><td> " + GenerarTablaPersonasMalla(PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonasPorNivel(nivel, 3, persona.id), "Directores de " + ReporteUtils.CodificarHtml(persona.nombre)) + " </td></tr>";
            }

            table += "</table>";


            return table;
        }


        /// <summary>
        /// Renders persons as a 16-column table: a title row spanning every column, a header row,
        /// then one row per person. Text fields go through ReporteUtils.CodificarHtml, while
        /// numbers, percentages and the type label are inserted directly. titulo is inserted as
        /// given, so a caller has to encode any data it puts in it.
        /// </summary>
        public static string GenerarTablaPersonasMalla(List<PersonaDTO> personas, string titulo)
        {
            string gerenteApoderado = "";

            // An empty list yields an empty string rather than a table with headers only, so
            // callers can insert the result without checking. A null list throws on Count.
            if (personas.Count == 0)
            {
                return "";
            }

            string table = "<table>";

            // colspan 16 matches the 16 header cells below, so adding or removing a column means
            // updating both.
            table += "<tr><td colspan=\"16\">" + titulo + "</td></tr>";

            table += "<tr><td class=\"header_lista\">Número identificación</td>" +
                "<td class=\"header_lista\">Tipo identificación</td>" +
                "<td class=\"header_lista\">Nombre</td>" +
                "<td class=\"header_lista\">Tipo de persona</td>" +
                "<td class=\"header_lista\">Porcentaje en la sociedad</td>" +
                "<td class=\"header_lista\">Porcentaje en la sociedad postulante</td>" +
                "<td class=\"header_lista\">Domicilio</td>" +
                "<td class=\"header_lista\">Número de acciones suscritas</td>" +
                "<td class=\"header_lista\">Capital Suscrito en la sociedad postulante</td>" +
                "<td class=\"header_lista\">Capital Pagado en la sociedad postulante</td>" +
                "<td class=\"header_lista\">Es controlador</td>" +
                "<td class=\"header_lista\">Nacionalidad</td>" +
                "<td class=\"header_lista\">Residencia</td>" +
                "<td class=\"header_lista\">Fecha de nacimiento</td>" +
                "<td class=\"header_lista\">Estado Civil</td>" +
                "<td class=\"header_lista\">Profesión</td></tr>";

            foreach (PersonaDTO persona in personas)

            {
                // A null gerente_apoderado counts as empty. A non-empty value is encoded and added
                // after the type label in parentheses, e.g. "X" becomes " (X)".
                gerenteApoderado = persona.gerente_apoderado == null ? "" : persona.gerente_apoderado;

                gerenteApoderado = gerenteApoderado != "" ? " (" + ReporteUtils.CodificarHtml(gerenteApoderado) + ")" : "";

                // Each percentage is printed with ToString followed by "%". es_controlador equal
                // to 1 shows "Sí" and any other value "No".
                table += "<tr><td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.numero_identificacion) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.tipo_identificacion) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.nombre) + "</td>" +
                    "<td class=\"td_listas\">" + Utils.ObtenerTipoPersona(persona.tipo_persona) + gerenteApoderado + "</td>" +
                    "<td class=\"td_listas\">" + persona.porcentaje.ToString() + "% </td>" +
                    "<td class=\"td_listas\">" + persona.porcentaje_absoluto.ToString() + "% </td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.domicilio) + "</td>" +
                    "<td class=\"td_listas\">" + persona.num_acciones_suscritas.ToString() + "</td>" +
                    "<td class=\"td_listas\">" + persona.cap_suscrito_en_sociedad.ToString() + "</td>" +
                    "<td class=\"td_listas\">" + persona.cap_pagado_en_sociedad_postulante.ToString() + "</td>" +
                    "<td class=\"td_listas\">" + (persona.es_controlador == 1 ? "Sí" : "No") + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.pais_nacionalidad) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.pais_residencia) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.fecha_nacimiento) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.estado_civil) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.profesion) + "</td></tr>";
            }

            table += "</table>";


            return table;
        }

        /// <summary>
        /// A four-column version of GenerarTablaPersonasMalla with no title row: identification
        /// number, identification type, name and person type. It follows the same empty-list rule
        /// and encodes the same text fields.
        /// </summary>
        public static string GenerarTablaPersonasChecklist(List<PersonaDTO> personas)
        {

            if (personas.Count == 0)
            {
                return "";
            }

            string table = "<table>";



            table += "<tr><td class=\"header_lista\">Número identificación</td>" +
                "<td class=\"header_lista\">Tipo identificación</td>" +
                "<td class=\"header_lista\">Nombre</td>" +
                "<td class=\"header_lista\">Tipo de persona</td></tr>";

            foreach (PersonaDTO persona in personas)

            {
                table += "<tr><td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.numero_identificacion) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.tipo_identificacion) + "</td>" +
                    "<td class=\"td_listas\">" + ReporteUtils.CodificarHtml(persona.nombre) + "</td>" +
                    "<td class=\"td_listas\">" + Utils.ObtenerTipoPersona(persona.tipo_persona) + "</td></tr>";
            }

            table += "</table>";


            return table;
        }

        /// <summary>
        /// Converts html to a landscape PDF with OpenHtmlToPdf and writes it to Path, replacing any
        /// existing file. Only the left footer carries text; the centre and right footers are set
        /// empty. The document title is fixed to "Malla Societaria", and margins are 1 cm except
        /// 1.5 cm at the bottom.
        /// </summary>
        public static void GenerarPDF(string Path, string html, string footer)
        {
            var pdf = Pdf.From(html).WithGlobalSetting("orientation", "Landscape").WithObjectSetting("footer.center", "").WithObjectSetting("footer.right", "").WithObjectSetting("footer.left", footer).WithGlobalSetting("documentTitle", "Malla Societaria").WithGlobalSetting("margin.top", "1cm").WithGlobalSetting("margin.bottom", "1.5cm").WithGlobalSetting("margin.left", "1cm").WithGlobalSetting("margin.right", "1cm");

            // Content renders the whole PDF into a byte array in memory before WriteAllBytes
            // writes it to disk.
            System.IO.File.WriteAllBytes(Path, pdf.Content());


        }


        /// <summary>
        /// Builds a one-section validation table for attached files: a fixed title row, then the
        /// file validation messages, or "Sin observaciones" when there are none.
        /// </summary>
        private static Element CrearListaDeValidacionesArchivos()
        {
            Element tabla = new Element(Tag.ValueOf("table"), "");
            Element tbody = new Element(Tag.ValueOf("tbody"), "");


            GenerarTituloValidaciones(tbody, 0, "VALIDACIÓN DE ARCHIVOS:");
            GenerarTablaValidaciones(tbody, ValidacionesBO.ObtenerValidacionesArchivos());


            tabla.AppendChild(tbody);

            tabla.AddClass("tabla_archivos");

            return tabla;
        }

        /// <summary>
        /// Returns a table with the file validation rows and the tabla_archivos class, like
        /// CrearListaDeValidacionesArchivos but without a title row.
        /// </summary>
        private static Element CrearListaOrganigrama()
        {
            Element tabla = new Element(Tag.ValueOf("table"), "");
            Element tbody = new Element(Tag.ValueOf("tbody"), "");

            var personas = PersonaBO.ObtenerPersonasPorNivel(0, 1).Where(per => per.tipo_persona == 2).ToList();

            GenerarTablaValidaciones(tbody, ValidacionesBO.ObtenerValidacionesArchivos());

            tabla.AppendChild(tbody);

            tabla.AddClass("tabla_archivos");

            return tabla;
        }

        /// <summary>
        /// Builds the shareholder tree as nested ul/li markup inside a div with class organigrama,
        /// rooted at a "Sociedad Postulante" node named by ObtenerNombreSociedadPostulante. Each
        /// node shows identification number, name and porcentaje_absoluto. A node whose
        /// tipo_persona is 8 is expanded by querying its own children, down to a fixed nesting
        /// depth. The result is an empty string when there are no top-level persons.
        /// </summary>
        public static string CrearListaOrganigrama1()
        {


            var organigrama = "";

            // Level 0, kind 1 persons form the first ring of children under the root node.
            var accionistas = PersonaBO.ObtenerPersonasPorNivel(0, 1).ToList();
            var sociedadPostulante = PersonaBO.ObtenerNombreSociedadPostulante();

            // With no top-level persons even the root node is left out, and the empty string
            // reaches GenerarReporte as an empty cell.
            if (accionistas.Count() > 0)
            {
                organigrama = "<div class=\"organigrama\">";

                organigrama += "<ul>";

                // Only the company name is encoded; the fixed label and the br break are markup.
                organigrama += "<li><a href=\"#\">Sociedad Postulante<br>" + ReporteUtils.CodificarHtml(sociedadPostulante) + "</a>";

                organigrama += "<ul>";

                foreach (PersonaDTO accionista in accionistas)
                {
                    // Each li is left open so that a child ul can be nested inside it before the
                    // matching close at the end of the loop body.
                    organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionista.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionista.nombre) + "<br>" + accionista.porcentaje_absoluto + "%</a>";

                    // Only tipo_persona 8 nodes are expanded; a node of any other type stays a
                    // leaf.
                    if (accionista.tipo_persona == 8)
                    {
                        // Children are fetched by level, kind and parent id, and the level passed
                        // here is the depth of the children being fetched.
                        var accionistasHijo1 = PersonaBO.ObtenerPersonasPorNivelId(1, 1, accionista.id).ToList();

                        // A ul is opened only when children exist, so a node with none adds no
                        // empty list.
                        if (accionistasHijo1.Count() > 0)
                        {
                            organigrama += "<ul>";
                            foreach (PersonaDTO accionistaHijo1 in accionistasHijo1)
                            {
                                organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo1.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo1.nombre) + "<br>" + accionistaHijo1.porcentaje_absoluto + "%</a>";

                                if (accionistaHijo1.tipo_persona == 8)
                                {
                                    var accionistasHijo2 = PersonaBO.ObtenerPersonasPorNivelId(2, 1, accionistaHijo1.id).ToList();

                                    if (accionistasHijo2.Count() > 0)
                                    {
                                        organigrama += "<ul>";
                                        foreach (PersonaDTO accionistaHijo2 in accionistasHijo2)
                                        {
                                            organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo2.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo2.nombre) + "<br>" + accionistaHijo2.porcentaje_absoluto + "%</a>";

                                            if (accionistaHijo2.tipo_persona == 8)
                                            {
                                                var accionistasHijo3 = PersonaBO.ObtenerPersonasPorNivelId(3, 1, accionistaHijo2.id).ToList();

                                                if (accionistasHijo3.Count() > 0)
                                                {
                                                    organigrama += "<ul>";
                                                    foreach (PersonaDTO accionistaHijo3 in accionistasHijo3)
                                                    {
                                                        organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo3.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo3.nombre) + "<br>" + accionistaHijo3.porcentaje_absoluto + "%</a>";

                                                        if (accionistaHijo3.tipo_persona == 8)
                                                        {
                                                            var accionistasHijo4 = PersonaBO.ObtenerPersonasPorNivelId(4, 1, accionistaHijo3.id).ToList();

                                                            if (accionistasHijo4.Count() > 0)
                                                            {
                                                                organigrama += "<ul>";
                                                                foreach (PersonaDTO accionistaHijo4 in accionistasHijo4)
                                                                {
                                                                    organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo4.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo4.nombre) + "<br>" + accionistaHijo4.porcentaje_absoluto + "%</a>";

                                                                    if (accionistaHijo4.tipo_persona == 8)
                                                                    {
                                                                        var accionistasHijo5 = PersonaBO.ObtenerPersonasPorNivelId(5, 1, accionistaHijo4.id).ToList();

                                                                        if (accionistasHijo5.Count() > 0)
                                                                        {
                                                                            organigrama += "<ul>";
                                                                            foreach (PersonaDTO accionistaHijo5 in accionistasHijo5)
                                                                            {
                                                                                organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo5.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo5.nombre) + "<br>" + accionistaHijo5.porcentaje_absoluto + "%</a>";

                                                                                if (accionistaHijo5.tipo_persona == 8)
                                                                                {
                                                                                    var accionistasHijo6 = PersonaBO.ObtenerPersonasPorNivelId(5, 1, accionistaHijo5.id).ToList();

                                                                                    if (accionistasHijo6.Count() > 0)
                                                                                    {
                                                                                        organigrama += "<ul>";
                                                                                        foreach (PersonaDTO accionistaHijo6 in accionistasHijo6)
                                                                                        {
                                                                                            organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo6.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo6.nombre) + "<br>" + accionistaHijo6.porcentaje_absoluto + "%</a>";
                                                                                            if (accionistaHijo6.tipo_persona == 8)
                                                                                            {
                                                                                                var accionistasHijo7 = PersonaBO.ObtenerPersonasPorNivelId(5, 1, accionistaHijo6.id).ToList();

                                                                                                if (accionistasHijo7.Count() > 0)
                                                                                                {
                                                                                                    organigrama += "<ul>";
                                                                                                    foreach (PersonaDTO accionistaHijo7 in accionistasHijo7)
                                                                                                    {
                                                                                                        // At this depth each node is written as a leaf
                                                                                                        // whatever its tipo_persona, which bounds how deep
                                                                                                        // the tree can go.
                                                                                                        organigrama += "<li><a href=\"#\">" + ReporteUtils.CodificarHtml(accionistaHijo7.numero_identificacion) + "<br>" + ReporteUtils.CodificarHtml(accionistaHijo7.nombre) + "<br>" + accionistaHijo7.porcentaje_absoluto + "%</a>";
                                                                                                        organigrama += "</li>";
                                                                                                    }
                                                                                                    organigrama += "</ul>";
                                                                                                }
                                                                                            }
                                                                                            organigrama += "</li>";
                                                                                        }
                                                                                        organigrama += "</ul>";
                                                                                    }
                                                                                }
                                                                                organigrama += "</li>";
                                                                            }
                                                                            organigrama += "</ul>";
                                                                        }
                                                                    }
                                                                    organigrama += "</li>";
                                                                }
                                                                organigrama += "</ul>";
                                                            }
                                                        }
                                                        organigrama += "</li>";
                                                    }
                                                    organigrama += "</ul>";
                                                }
                                            }
                                            organigrama += "</li>";
                                        }
                                        organigrama += "</ul>";
                                    }
                                }
                                organigrama += "</li>";
                            }
                            organigrama += "</ul>";
                        }
                    }
                    // Closes this top-level node's li after any nested lists written inside it.
                    organigrama += "</li>";
                }

                // The closing tags run in reverse order of opening: the root's child list, the
                // root li, the outer ul, then the div.
                organigrama += "</ul>";

                organigrama += "</li>";

                organigrama += "</ul>";
                organigrama += "</div>";


            }




            // The markup is returned as raw HTML; the caller inserts it by string concatenation,
            // so the encoding done above is all the escaping it gets.
            return organigrama;
        }
    }
}
