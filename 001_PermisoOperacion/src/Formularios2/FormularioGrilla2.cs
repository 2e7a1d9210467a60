/*
 * Builds a question form at runtime from the field records that FormularioGrillaBO returns for one
 * form number. Titles, subtitles and input controls are stacked in groupBox1 by a running vertical
 * offset. Each input is a CampoBase kept in ListaCampos and wired to campo_OnChange, which runs
 * change scripts over the whole list; a change to field 326 also saves all values and raises
 * Reload. GuardarFormulario saves every field and the "Formulario Completado" state, shows
 * validation observations, and raises OnSave only when there are none and the caller did not opt
 * out. isFormLoad is true only while the constructor runs.
 */
using log4net;
using Newtonsoft.Json;
using PermisoOperacion.Control;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PermisoOperacionNegocio.BussinessObjects;

namespace PermisoOperacion.Formularios2
{
    public class FormularioGrilla2 : UserControl
    {
        private int Num_formulario;
        private int FormTotalPreguntas;
        private string nombreFormulario;
        public int NumeroFormulario
        {
            get { return Num_formulario; }
        }

        public string NombreFormulario
        {
            get { return nombreFormulario; }
        }

        public event EventHandler OnSave;
        public event EventHandler Reload;
        /// <summary>
        /// Holds the inputs in load order. GuardarFormulario relies on this order for positional
        /// indexes.
        /// </summary>
        private List<UserControl> ListaCampos = new List<UserControl>();
        private String Form_CondicionesEspeciales = "";
        private CheckBox chkBloquearForm = new CheckBox();
        private string valorCheck = "N";
        private Principal formularioPrincipal;
        /// <summary>
        /// Passed to the script engine so it can tell the initial pass in the constructor from
        /// later user edits.
        /// </summary>
        private bool isFormLoad = true;

        public FormularioGrilla2(int NumeroFormulario, string Nombre_Formulario, string CondicionesEspeciales = "")
        {
            InitializeComponent();

            int numControl = 0;
            int Altura_Preguntas = 10;
            Num_formulario = NumeroFormulario;
            nombreFormulario = Nombre_Formulario;

            
            // The CondicionesEspeciales argument is replaced here by the stored value of field 5,
            // which then filters the field list below.
            CondicionesEspeciales = PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerCampo(5).valor;
            // Becomes true only when field 324 holds exactly "SI".
            bool isRegimenGeneral = "SI".Equals(PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerCampo(324).valor);
            if (NumeroFormulario == 2)
            {
                if (PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerCampo(326).valor != null)
                {
                    // For form 2, field 326 overrides this with the opposite sense: "Régimen
                    // General" gives false and any other non-null value gives true. A null value
                    // keeps the result from field 324.
                    isRegimenGeneral = !PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerCampo(326).valor.Equals("Régimen General");
                }
            }

            List<CampoDTO> Preguntas_List = PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerCampos(NumeroFormulario, CondicionesEspeciales, isRegimenGeneral);

            // When this count is 0, the saved completion state is not read and the checkbox starts
            // unchecked.
            int FormTotalPreguntas = PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerCantidadFormularios();

            foreach (CampoDTO campo in Preguntas_List)
            {
                numControl++;

                // A title takes a fixed 50 px, while a subtitle advances by its own height.
                if (!string.IsNullOrEmpty(campo.titulo)) {
                    Titulo titulo = new Titulo(campo.titulo);
                    titulo.Location = new System.Drawing.Point(25, Altura_Preguntas);
                    Altura_Preguntas += 50;
                    groupBox1.Controls.Add(titulo);
                }

                if (!string.IsNullOrEmpty(campo.subtitulo))
                {
                    Subtitulo subtitulo = new Subtitulo(campo.subtitulo);
                    subtitulo.Location = new System.Drawing.Point(25, Altura_Preguntas);
                    Altura_Preguntas += subtitulo.Height;
                    groupBox1.Controls.Add(subtitulo);
                }

                // Null related-field ids and numbers become 0.
                CampoBase Campo = Utils.ObtenerCampo(campo.tipo_dato, campo.id_campo_relacionado ?? 0, campo.num_campo ?? 0, campo.id_campo_relacionado_2 ?? 0, campo.num_campo_relacionado_2 ?? 0);

                // Example: id 12, nombre_tipo "Capital", required, debug on gives "[12]Capital"
                // followed by REQUERIDO_SIMBOLO.
                Campo.SetNombre((Utils.debug ? "[" + campo.id + "]" : "") + campo.nombre_tipo + (campo.requerido ? Constants.REQUERIDO_SIMBOLO : ""));
                Campo.SetDescripcion(campo.descripcion);
                Campo.SetId(campo.id);
                Campo.SetDrawing(new Point(25, Altura_Preguntas));

                var ayuda = campo.ayuda;
                var listaArchivos = PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerListaDeArchivosPorCampo(campo.id + "");

                // If there is help text, the file list follows it after a blank line. If there is
                // only a file list, the text starts directly with the heading. If there is no
                // list, the help text is left unchanged.
                if (!string.IsNullOrEmpty(ayuda) && !string.IsNullOrEmpty(listaArchivos))
                {
                    ayuda += Environment.NewLine + Environment.NewLine + "Medios de Verficación:" + Environment.NewLine + Environment.NewLine + listaArchivos;
                }
                else if (!string.IsNullOrEmpty(listaArchivos))
                {
                    ayuda += "Medios de Verficación:" + Environment.NewLine + Environment.NewLine + listaArchivos;
                }

                Campo.SetAyuda(ayuda);
                

                Campo.SetAltura(campo.alto);
                Campo.SetArchivo(campo.id_archivo);
                Campo.SetTamaño(campo.tamaño);
                // A null or 0 alto uses the control's own height, so alto 80 advances the offset
                // by exactly 80.
                Altura_Preguntas += (campo.alto == null || campo.alto == 0) ? ((System.Windows.Forms.UserControl)Campo).Height : (int)campo.alto;
                Campo.SetAux(campo.aux);
                Campo.OnChange += new EventHandler(campo_OnChange);
                Campo.SetValor(campo.valor);
                if (numControl % 2 == 0)
                {
                    (((System.Windows.Forms.UserControl)Campo)).BackColor = Color.FromArgb(245, 245, 245);
                }
                ListaCampos.Add(((System.Windows.Forms.UserControl)Campo));
                groupBox1.Controls.Add(((System.Windows.Forms.UserControl)Campo));
                // Cleared after the initial SetValor so that loading values does not count as a
                // user edit in estaModificado.
                Campo.setModificado(false);

                // These controls receive ListaCampos while it is still being filled. At this point
                // it holds this field and every field before it. For Suma, the aux set earlier is
                // replaced by bloquearcampos.
                if (Campo is PermisoOperacion.Control.Suma sumador)
                {
                    sumador.SetCampos(ListaCampos);
                    Campo.SetAux(campo.bloquearcampos);
                }
                if (Campo is PermisoOperacion.Control.ListaAccionistas accionistas)
                {
                    accionistas.Filtro = campo.bloquearcampos;
                }
                if (Campo is PermisoOperacion.Control.Operacion operacion)
                {
                    operacion.SetCampos(ListaCampos);
                }
                if (Campo is PermisoOperacion.Control.Script script)
                {
                    script.SetCampos(ListaCampos);
                }

            }

            label1.Text = Nombre_Formulario; 
            
            if (FormTotalPreguntas > 0)
            {
                PermisoOperacionNegocio.DTO.EstadoFormularioDTO estado = PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO.ObtenerEstadoFormulario(Num_formulario);
                if (estado.estado == "S")
                {
                    chkBloquearForm.Checked = true;
                }
                else
                {
                    chkBloquearForm.Checked = false;
                }
            }
            else
            {
                chkBloquearForm.Checked = false;
            }
            chkBloquearForm.Text = "Formulario Completado";
            // The offset grows by 35 inside this expression, and the save button reuses the new
            // value to sit on the same row.
            chkBloquearForm.Location = new System.Drawing.Point(650, (Altura_Preguntas += 35));
            chkBloquearForm.Width = 140;
            groupBox1.Controls.Add(chkBloquearForm);

            Button button = new Button();
            button.Text = "Guardar y Continuar";
            button.Location = new System.Drawing.Point(800, Altura_Preguntas);
            button.Width = 130;
            button.Click += new EventHandler(btnGuardar_Click);
            groupBox1.Controls.Add(button);
            groupBox1.Height = Altura_Preguntas + 40; // Mono does not grow an AutoSize GroupBox

            // Runs only after every field exists, so each field with an OnChange script applies it
            // once to its loaded value. This pass can also trigger the field 326 save-and-Reload
            // path.
            foreach(CampoBase campo in ListaCampos)
            {
                if (!string.IsNullOrWhiteSpace(campo.GetAux().OnChange))
                {
                    campo_OnChange(campo, null);
                }
            }
            isFormLoad = false;

        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            GuardarFormulario();
        }

        /// <summary>
        /// omitirOnSave: any non-zero value stops the OnSave event from being
        /// raised after a successful save. The validar parameter is not read.
        /// </summary>
        public void GuardarFormulario(long omitirOnSave = 0, bool validar = true)
        {
            List<CampoDTO> CamposBase = new List<CampoDTO>();

            // Every field's modified flag is cleared while its value is collected.
            foreach (CampoBase c in ListaCampos)
            {
                CamposBase.Add(new CampoDTO
                {
                    id = c.ObtenerID(),
                    valor = c.ObtenerValor(),
                    bloquearcampos = string.Empty
                });
                c.setModificado(false);
            }

            // Indexes are positions in ListaCampos, not field ids. For form 10, the value at
            // position 5 decides which of positions 6 or 7 is blanked before saving.
            if (Num_formulario == 10 && CamposBase[5] != null)
            {
                if (CamposBase[5].valor == "Contrato")
                {
                    CamposBase[7].valor = String.Empty;
                }
                if (CamposBase[5].valor == "Promesa")
                {
                    CamposBase[6].valor = String.Empty;
                }
            }

			FormularioGrillaBO.GuardarFormularioSimple(CamposBase);
            // Stored as "S" when the checkbox is checked and "N" otherwise. The constructor reads
            // it back the same way.
            FormularioGrillaBO.GuardarFormularioCompletado(new List<EstadoFormularioDTO>() { new EstadoFormularioDTO() { numero_formulario = Num_formulario, estado = (chkBloquearForm.Checked ? "S" : "N") } });
            List<string> observaciones = ValidacionesBO.ObtenerObservacionesValidaciones(Num_formulario);

            // Values are already saved at this point. Example: two observations show as "* A" and
            // "* B" on separate lines. Returning here means OnSave is not raised.
            if(observaciones.Count > 0)
            {
                MessageBox.Show("El formulario ha sido guardado, pero mantiene las siguientes observaciones: " + Environment.NewLine + Environment.NewLine + "* " + String.Join(Environment.NewLine + "* ", observaciones));
                return;
            }

            MessageBox.Show("El formulario ha sido guardado con éxito.");            

            if (omitirOnSave == 0)
            {
                SaveForm();
            }
        }

        /// <summary>
        /// Returns false when there are no fields.
        /// </summary>
        public bool estaModificado()
        {
            foreach (CampoBase c in ListaCampos)
            {
                if (c.getModificado())
                {
                    return true;
                }
            }

            return false;
        }

        private void campo_OnChange(object sender, EventArgs e)
        {
            if (sender is CampoBase selectedControl)
            {
                // The field list itself depends on field 326, so every value is saved right away
                // and Reload lets the host rebuild this control. Completion state and validations
                // are not saved on this path.
                if(selectedControl.ObtenerID() == 326)
                {
                    List<CampoDTO> CamposBase = new List<CampoDTO>();

                    foreach (CampoBase c in ListaCampos)
                    {
                        CamposBase.Add(new CampoDTO
                        {
                            id = c.ObtenerID(),
                            valor = c.ObtenerValor(),
                            bloquearcampos = string.Empty
                        });
                        c.setModificado(false);
                    }

                    FormularioGrillaBO.GuardarFormularioSimple(CamposBase);
                    if(Reload != null)
                    {
                        Reload(this, EventArgs.Empty);
                    }
                }

                // Runs for every CampoBase sender, including field 326 after its save. The cast
                // holds because only CampoBase instances are added to ListaCampos.
                ScriptUtils.getInstance.ExecuteChangeScript(ListaCampos.Cast<CampoBase>().ToList(), selectedControl, isFormLoad);
            }
        }

        private void SaveForm()
        {
            // Raised only when a handler is subscribed.
            if (OnSave != null)
            {
                OnSave(this, EventArgs.Empty);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// groupBox1 is AutoSize here, but the constructor also sets its Height from the final
        /// offset. label1 shows the form name.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Location = new Point(3, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(1015, 357);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Font = new Font("Verdana", 12.25F, FontStyle.Bold);
            this.label1.ForeColor = Color.FromArgb(0, 0, 64);
            this.label1.Location = new Point(4, 9);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(5);
            this.label1.Size = new Size(1027, 58);
            this.label1.TabIndex = 2;
            this.label1.Text = "label1";
            // 
            // FormularioGrilla2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormularioGrilla2";
            this.Size = new Size(1031, 451);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
