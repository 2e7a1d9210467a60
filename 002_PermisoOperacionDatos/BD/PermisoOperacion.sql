-- Database template of an application (BD/PermisoOperacion.sqlite): schema, then the rows the program needs.
PRAGMA user_version = 3;
CREATE TABLE "archivos" (
  "id" INTEGER PRIMARY KEY AUTOINCREMENT,
  "nombre_archivo" TEXT,
  "tamaño" INTEGER,
  "md5" TEXT,
  "id_catalogo_archivos" INTEGER NOT NULL,
  "descripcion" TEXT,
  "id_persona" INTEGER,
  "id_registro" INTEGER
);
CREATE TABLE "campo_documento" (
  "id" INTEGER PRIMARY KEY,
  "id_campo" TEXT,
  "id_documento" INTEGER
);
CREATE TABLE "campos" (
  "id" INTEGER PRIMARY KEY,
  "nombre_tipo" TEXT,
  "descripcion" TEXT,
  "numero_formulario" INTEGER NOT NULL,
  "orden" INTEGER,
  "valor" TEXT,
  "tipo_dato" TEXT,
  "titulo" TEXT,
  "subtitulo" TEXT,
  "id_campo_relacionado" INTEGER,
  "num_columna" INTEGER,
  "requerido" INTEGER,
  "ayuda" TEXT,
  "id_archivo" INTEGER,
  "alto" INTEGER,
  "tamaño" INTEGER,
  "condiciones_especiales" TEXT,
  "id_campo_relacionado_2" INTEGER,
  "num_campo_relacionado_2" INTEGER,
  "bloquear_campos" TEXT,
  "renovante" INTEGER,
  "aux" TEXT
);
CREATE TABLE "catalogo_archivos" (
  "id" INTEGER PRIMARY KEY,
  "nombre_archivo" TEXT,
  "descripcion" TEXT,
  "no_adjuntara_archivo" INTEGER,
  "tipo" INTEGER,
  "link" TEXT,
  "requerido" INTEGER,
  "postulante" INTEGER,
  "renovante" INTEGER,
  "ayuda" TEXT,
  "ayuda_num" TEXT
);
CREATE TABLE "comuna_cl" (
  "id_co" INTEGER PRIMARY KEY,
  "id_pr" INTEGER NOT NULL,
  "str_descripcion" TEXT
);
CREATE TABLE "dominio" (
  "id" INTEGER PRIMARY KEY,
  "num_key" INTEGER,
  "value" TEXT,
  "filtro" TEXT
);
CREATE TABLE "licencias_juegos" (
  "id" INTEGER PRIMARY KEY,
  "categoria" TEXT,
  "nombre_juego" TEXT,
  "modalidad" TEXT
);
CREATE TABLE "lista_encabezados" (
  "id" INTEGER PRIMARY KEY,
  "nombre_encabezado" TEXT,
  "id_campo" INTEGER NOT NULL,
  "id_encabezado" INTEGER,
  "tipo" TEXT,
  "id_campo_relacionado" INTEGER,
  "num_campo" INTEGER,
  "requerido" INTEGER,
  "bloqueado" INTEGER,
  "descripcion" TEXT,
  "titulo" TEXT,
  "num_campo_relacionado" INTEGER,
  "ayuda" TEXT,
  "alto" INTEGER,
  "id_campo_relacionado_2" INTEGER,
  "num_campo_relacionado_2" INTEGER,
  "visible" INTEGER,
  "aux" TEXT
);
CREATE TABLE "paises" (
  "id" INTEGER PRIMARY KEY,
  "iso" TEXT,
  "nombre" TEXT
);
CREATE TABLE "provincia_cl" (
  "id_pr" INTEGER PRIMARY KEY,
  "id_re" INTEGER NOT NULL,
  "str_descripcion" TEXT,
  "num_comunas" INTEGER NOT NULL
);
CREATE TABLE "region_cl" (
  "id_re" INTEGER PRIMARY KEY,
  "str_descripcion" TEXT,
  "str_romano" TEXT,
  "num_provincias" INTEGER NOT NULL,
  "num_comunas" INTEGER NOT NULL
);
CREATE TABLE "registro_lista" (
  "id" INTEGER PRIMARY KEY AUTOINCREMENT,
  "id_campo" INTEGER NOT NULL,
  "id_registro_lista" INTEGER,
  "id_encabezado" INTEGER,
  "obligatorio" INTEGER
);
CREATE TABLE "subtitulo_formulario" (
  "id" INTEGER PRIMARY KEY,
  "nombre" TEXT,
  "id_titulo_formulario" INTEGER,
  "numero_formulario" INTEGER
);
CREATE TABLE "titulo_formulario" (
  "id" INTEGER PRIMARY KEY,
  "titulo" TEXT,
  "numero_formulario" INTEGER
);
CREATE TABLE "validaciones" (
  "id" INTEGER PRIMARY KEY,
  "tipo" TEXT,
  "campo" TEXT,
  "operador" TEXT,
  "campos" TEXT,
  "id_validacion_adicional" INTEGER,
  "mensaje" TEXT,
  "requerido" INTEGER,
  "valor" TEXT,
  "num_campo" INTEGER,
  "num_formulario" INTEGER,
  "num_campo2" INTEGER
);
CREATE TABLE "valores_lista" (
  "id_registro" INTEGER NOT NULL,
  "num_campo" INTEGER NOT NULL,
  "valor" TEXT,
  PRIMARY KEY (id_registro, num_campo)
);
CREATE TABLE "persona" (
  "id" INTEGER PRIMARY KEY AUTOINCREMENT,
  "nombre" TEXT,
  "tipo_persona" INTEGER NOT NULL,
  "numero_identificacion" TEXT,
  "tipo_identificacion" TEXT,
  "porcentaje" TEXT,
  "porcentaje_absoluto" TEXT,
  "domicilio" TEXT,
  "num_acciones_suscritas" INTEGER,
  "cap_suscrito_en_sociedad" INTEGER,
  "cap_pagado_en_sociedad_postulante" INTEGER,
  "es_controlador" INTEGER,
  "pais_nacionalidad" TEXT,
  "pais_residencia" TEXT,
  "fecha_nacimiento" TEXT,
  "estado_civil" TEXT,
  "profesión" TEXT,
  "gerente_apoderado" TEXT,
  "estado" TEXT,
  "patrimonio" TEXT,
  "tiene_pasaporte" INTEGER,
  "numero_pasaporte" TEXT,
  "es_pep" INTEGER,
  "con_nombre_completo" TEXT,
  "con_tipo_identificacion" TEXT,
  "con_numero_identificacion" TEXT,
  "con_tiene_pasaporte" INTEGER,
  "con_numero_pasaporte" TEXT,
  "con_nacionalidad" TEXT,
  "con_fecha_nacimiento" TEXT,
  "con_sexo" TEXT,
  "con_domicilio_residencial" TEXT,
  "con_domicilio_comercial" TEXT,
  "causa" TEXT
);
CREATE TABLE "persona_nivel" (
  "id" INTEGER PRIMARY KEY AUTOINCREMENT,
  "id_persona" INTEGER NOT NULL,
  "nivel" INTEGER NOT NULL,
  "tipo_relacion" INTEGER NOT NULL,
  "persona_padre" INTEGER,
  "porcentaje" TEXT,
  "porcentaje_sociedad" TEXT
);
CREATE TABLE "persona_check" (
  "id_persona" INTEGER NOT NULL,
  "id_campo" INTEGER NOT NULL,
  PRIMARY KEY (id_persona, id_campo)
);
CREATE TABLE "version" (
  "id" INTEGER PRIMARY KEY,
  "test_version" TEXT
);
CREATE TABLE "correlativoPJ" (
  "codigo" INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE "correlativoSP" (
  "codigo" INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE "estado_formulario" (
  "numero_formulario" INTEGER PRIMARY KEY,
  "estado" TEXT
);
CREATE TABLE "porcentaje" (
  "id" INTEGER PRIMARY KEY,
  "porcentaje_faltante" INTEGER
);
CREATE TABLE "campos_persona" (
  "numero" INTEGER PRIMARY KEY,
  "nombre_campo" TEXT,
  "persona_tipo" TEXT,
  "altura_campo" INTEGER
);

-- ============================ Rows ============================
-- Navigation and report sections. Titles have form number 0 (no fields of their own);
-- each subtitle is one form (1-14) or one attachments section (15-19, Principal.SeccionesAdjuntos).
INSERT INTO titulo_formulario (id, titulo, numero_formulario) VALUES
(1, '1. Sociedad postulante', 0),
(2, '2. Estructura de propiedad', 0),
(3, '3. Proyecto integral', 0),
(4, '4. Oferta de juegos y empleo', 0),
(5, '5. Declaraciones', 0),
(6, '6. Documentos adjuntos', 0);
INSERT INTO subtitulo_formulario (id, nombre, id_titulo_formulario, numero_formulario) VALUES
(1, '1.1 Identificación de la sociedad postulante', 1, 1),
(2, '1.2 Régimen tributario y capital', 1, 2),
(3, '1.3 Administración', 1, 3),
(4, '2.2.1 Malla societaria y accionistas', 2, 4),
(5, '2.2.2 Sociedades relacionadas', 2, 5),
(6, '2.3 Experiencia en la industria del juego', 2, 6),
(7, '3.1 Obras del proyecto', 3, 7),
(8, '3.2 Cronograma de ejecución', 3, 8),
(9, '3.3 Financiamiento', 3, 9),
(10, '3.4 Inmueble del proyecto', 3, 10),
(11, '3.5 Condiciones especiales de la comuna', 3, 11),
(12, '4.1 Oferta de juegos', 4, 12),
(13, '4.2 Empleo', 4, 13),
(14, '5.1 Declaración jurada', 5, 14),
(15, 'Adjuntos: sociedad postulante', 6, 15),
(16, 'Adjuntos: gerente general', 6, 16),
(17, 'Adjuntos: directores y modificaciones sociales', 6, 17),
(18, 'Adjuntos: apoderados', 6, 18),
(19, 'Adjuntos: obras complementarias', 6, 19);
-- One state row per form and attachments section ('S' = completed); the code only updates them.
INSERT INTO estado_formulario (numero_formulario, estado) VALUES
(1, 'N'),
(2, 'N'),
(3, 'N'),
(4, 'N'),
(5, 'N'),
(6, 'N'),
(7, 'N'),
(8, 'N'),
(9, 'N'),
(10, 'N'),
(11, 'N'),
(12, 'N'),
(13, 'N'),
(14, 'N'),
(15, 'N'),
(16, 'N'),
(17, 'N'),
(18, 'N'),
(19, 'N');
-- Fields of forms 1-14. tipo_dato is the type Utils.ObtenerCampo switches on; renovante 1 = only when
-- renewing (324 'SI' / 326 not 'Régimen General'), 2 = only when not. Scripts in aux are JSON with Base64 text; values
-- reach them as es-CL text (decimal comma), so they read and write the comma:
--   324 OnChange: CamposVisible(ValorCampo == 'SI', 325);
--   80 OnChange: CamposVisible(ValorCampo == 'Contrato', 81); CamposVisible(ValorCampo == 'Promesa', 82);
--   125 OnChange: if (ValorCampo != '') { CampoFiltrar(ValorCampo, 126); }
--   130 OnChange: if (!IsFormLoad && Number(ValorCampo) > 5000) { Alert('Verifique el número de empleos directos: supera los 5.000 trabajadores.'); }
--   143 OnChange: BloquearCampos(ValorCampo != 'SI', 144); if (!IsFormLoad && ValorCampo != 'SI') { CampoSet('', 144); }
--   94 ValueScript: var n = function (id) { return Number(String(ObtenerValorCampo(id)).replace(',', '.')) || 0; }; var total = n(90) + n(91) + n(92); ReturnValue = total > 0 ? (n(90) * 100 / total).toFixed(1).replace('.', ',') : '';
--   133 TickScript: var directos = Number(String(ObtenerValorCampo(130)).replace(',', '.')) || 0; var locales = Number(String(ObtenerValorCampo(131)).replace(',', '.')) || 0; ReturnValue = directos > 0 ? (locales * 100 / directos).toFixed(1).replace('.', ',') + ' %' : '';
-- Suma 93 adds the fields listed in bloquear_campos; lista_accionistas filters persons by bloquear_campos.
INSERT INTO campos (id, numero_formulario, orden, nombre_tipo, tipo_dato, valor, titulo, subtitulo, requerido, ayuda, id_campo_relacionado, num_columna, id_campo_relacionado_2, num_campo_relacionado_2, condiciones_especiales, renovante, bloquear_campos, alto, id_archivo, aux) VALUES
(2, 1, 1, 'Razón social', 'textbox', NULL, 'Antecedentes generales', NULL, 1, 'Razón social tal como figura en la escritura de constitución.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(1, 1, 2, 'RUT de la sociedad', 'textbox', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(3, 1, 3, 'Nombre de fantasía', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(6, 1, 4, 'Fecha de constitución', 'fecha', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(7, 1, 5, 'País de constitución', 'pais', 'Chile', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(8, 1, 6, 'Domicilio legal', 'textbox', NULL, NULL, 'Domicilio y contacto', 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(5, 1, 7, 'Comuna de la propuesta', 'comuna', NULL, NULL, NULL, 1, 'Comuna donde se emplazará el casino de juego. Define las preguntas de la sección 3.5.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(4, 1, 8, 'Correo electrónico de contacto', 'textbox', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(9, 1, 9, 'Teléfono', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(324, 1, 10, '¿Postula a la renovación de un permiso de operación vigente?', 'binario', 'NO', NULL, 'Permiso vigente', NULL, 'Las preguntas propias de la renovación aparecen al volver a abrir cada sección.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{"OnChange": "Q2FtcG9zVmlzaWJsZShWYWxvckNhbXBvID09ICdTSScsIDMyNSk7"}'),
(325, 1, 11, 'Número de resolución del permiso vigente', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(327, 1, 12, 'Fecha de vencimiento del permiso vigente', 'fecha', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL),
(326, 2, 1, 'Régimen tributario de la sociedad', 'combobox', NULL, 'Régimen tributario', NULL, 1, 'Al cambiar el régimen la sección se guarda y se vuelve a cargar con las preguntas que correspondan.', 326, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(10, 2, 2, 'Capital suscrito ($)', 'numero', NULL, 'Capital social', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(11, 2, 3, 'Capital pagado ($)', 'numero', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(12, 2, 4, 'Número total de acciones', 'numero', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(13, 2, 5, 'Valor nominal por acción ($)', 'decimal', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(14, 2, 6, 'Capital propio tributario al cierre del último ejercicio ($)', 'moneda', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 2, NULL, NULL, NULL, NULL),
(15, 2, 7, 'Ingresos brutos del último ejercicio (UF)', 'moneda', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL),
(30, 3, 1, 'Gerente general', 'ComboboxPersonasNaturales', NULL, 'Administración de la sociedad', NULL, 1, 'Seleccione una persona registrada en la sección 2.2.1.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(31, 3, 2, 'Representante legal', 'comboboxpersonas', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(32, 3, 3, 'Número de directores titulares', 'numero', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(34, 3, 4, 'Fecha de la última junta de accionistas', 'fecha', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(33, 3, 5, 'Los directores y gerentes no tienen las inhabilidades del artículo 18 de la Ley 19.995', 'checkbox', NULL, NULL, 'Declaraciones de la administración', 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(40, 4, 1, 'Malla societaria de la sociedad postulante', 'malla', NULL, 'Malla societaria', NULL, NULL, 'Registre los accionistas de la sociedad postulante y, por cada sociedad accionista, sus accionistas, administradores, directores y apoderados.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(41, 4, 2, 'Directores de la sociedad postulante', 'lista_personas', NULL, NULL, 'Administración de la sociedad postulante', NULL, NULL, 0, 3, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(42, 4, 3, 'Gerentes y administradores de la sociedad postulante', 'lista_personas', NULL, NULL, NULL, NULL, NULL, 0, 2, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(44, 4, 4, 'Apoderados de la sociedad postulante', 'lista_personas', NULL, NULL, NULL, NULL, NULL, 0, 4, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(43, 4, 5, 'Accionistas personas jurídicas que presentan estados financieros', 'lista_accionistas', NULL, NULL, 'Accionistas relevantes', 1, 'Marque las sociedades accionistas cuyos estados financieros se adjuntan.', NULL, NULL, NULL, NULL, NULL, NULL, 'tipo_persona == 8', NULL, NULL, NULL),
(45, 4, 6, 'Personas que suscriben la declaración de beneficiarios finales', 'lista_accionistas', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '', NULL, NULL, NULL),
(21, 4, 7, 'Modificaciones de la sociedad postulante', 'lista', NULL, NULL, 'Modificaciones sociales', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(20, 5, 1, 'Sociedades relacionadas con la sociedad postulante', 'lista', NULL, 'Sociedades relacionadas', NULL, 1, 'Matrices, filiales y coligadas de la sociedad postulante (artículo 100 de la Ley 18.045).', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(50, 5, 2, 'Grupo empresarial al que pertenece', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(51, 5, 3, '¿Alguna sociedad relacionada opera casinos de juego en Chile?', 'binario', 'NO', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(96, 6, 1, 'Sociedades que acreditan experiencia en la operación de casinos', 'lista', NULL, 'Experiencia', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(60, 6, 2, 'Sociedad que aporta la experiencia principal', 'ComboboxRazonSocial', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(61, 6, 3, 'Descripción de la experiencia', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 80, NULL, NULL),
(188, 7, 1, 'Obras del casino de juego', 'lista', NULL, 'Obras del proyecto integral', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(189, 7, 2, 'Obras complementarias', 'lista', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(192, 7, 3, 'Otras obras y servicios anexos', 'lista_dos', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(70, 7, 4, 'Obra principal del proyecto', 'ComboboxObras', NULL, NULL, 'Resumen', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(71, 7, 5, 'Tipo de obra complementaria principal', 'ComboBoxObrasComplementarias', NULL, NULL, NULL, NULL, NULL, 904, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(85, 8, 1, 'Fecha estimada de inicio de las obras', 'fecha', NULL, 'Cronograma de ejecución', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(86, 8, 2, 'Plazo de construcción (meses)', 'numero', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(87, 8, 3, 'Fecha estimada de inicio de la operación', 'fecha', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(88, 8, 4, 'Obra que determina el plazo del proyecto', 'comborelacionado', NULL, NULL, NULL, NULL, NULL, 188, 0, 189, 0, NULL, NULL, NULL, NULL, NULL, NULL),
(89, 8, 5, 'Hitos relevantes', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 80, NULL, NULL),
(90, 9, 1, 'Inversión en obras (UF)', 'numero', NULL, 'Inversión del proyecto', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(91, 9, 2, 'Inversión en equipamiento de juego (UF)', 'numero', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(92, 9, 3, 'Capital de trabajo (UF)', 'numero', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(93, 9, 4, 'Inversión total (UF)', 'suma', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '90,91,92', NULL, NULL, NULL),
(94, 9, 5, 'Porcentaje de la inversión destinado a obras (%)', 'operacion', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{"ValueScript": "dmFyIG4gPSBmdW5jdGlvbiAoaWQpIHsgcmV0dXJuIE51bWJlcihTdHJpbmcoT2J0ZW5lclZhbG9yQ2FtcG8oaWQpKS5yZXBsYWNlKCcsJywgJy4nKSkgfHwgMDsgfTsKdmFyIHRvdGFsID0gbig5MCkgKyBuKDkxKSArIG4oOTIpOwpSZXR1cm5WYWx1ZSA9IHRvdGFsID4gMCA/IChuKDkwKSAqIDEwMCAvIHRvdGFsKS50b0ZpeGVkKDEpLnJlcGxhY2UoJy4nLCAnLCcpIDogJyc7"}'),
(286, 9, 6, 'Recursos propios', 'lista', NULL, NULL, 'Fuentes de financiamiento', 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(287, 9, 7, 'Recursos de terceros', 'lista', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(75, 10, 1, 'Dirección del inmueble', 'textbox', NULL, 'Inmueble donde se emplazará el proyecto', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(76, 10, 2, 'Rol de avalúo fiscal', 'textbox', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(77, 10, 3, 'Superficie del terreno (m²)', 'decimal', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(78, 10, 4, 'Comuna del inmueble', 'comuna', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(79, 10, 5, 'Propietario del inmueble', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(80, 10, 6, 'Instrumento que acredita la disponibilidad del inmueble', 'combobox', NULL, NULL, 'Título sobre el inmueble', 1, NULL, 80, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 5, '{"OnChange": "Q2FtcG9zVmlzaWJsZShWYWxvckNhbXBvID09ICdDb250cmF0bycsIDgxKTsKQ2FtcG9zVmlzaWJsZShWYWxvckNhbXBvID09ICdQcm9tZXNhJywgODIpOw=="}'),
(81, 10, 7, 'Contrato de compraventa: notaría, fecha y repertorio', 'textbox', '', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(82, 10, 8, 'Promesa de compraventa: notaría, fecha y plazo del contrato', 'textbox', '', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(83, 10, 9, 'Fecha de inscripción en el Conservador de Bienes Raíces', 'fecha', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(84, 10, 10, 'Observaciones sobre el inmueble', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 80, NULL, NULL),
(115, 11, 1, 'Las preguntas de esta sección dependen de la comuna de la propuesta (sección 1.1).', 'solotexto', NULL, 'Condiciones especiales', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(110, 11, 2, 'Fecha de término de la concesión municipal vigente', 'fecha', NULL, NULL, 'Comunas de Arica y Viña del Mar', 1, NULL, NULL, NULL, NULL, NULL, 'AricaViñadelMar', NULL, NULL, NULL, NULL, NULL),
(111, 11, 3, 'Municipalidad concedente', 'textbox', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, 'AricaViñadelMar', NULL, NULL, NULL, NULL, NULL),
(112, 11, 4, 'Trabajadores del casino municipal que continuarán', 'numero', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'AricaViñadelMar', NULL, NULL, NULL, NULL, NULL),
(113, 11, 5, 'Distancia al casino autorizado más cercano (km)', 'decimal', NULL, NULL, 'Otras comunas', 1, NULL, NULL, NULL, NULL, NULL, 'TODAS', NULL, NULL, NULL, NULL, NULL),
(114, 11, 6, '¿Existe otro casino autorizado en la misma región?', 'binario', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, 'TODAS', NULL, NULL, NULL, NULL, NULL),
(116, 11, 7, 'Informe de la municipalidad sobre la localización', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'TODAS', NULL, NULL, 80, NULL, NULL),
(120, 12, 1, 'Número de mesas de juego', 'numero', NULL, 'Oferta de juegos', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(121, 12, 2, 'Número de máquinas de azar', 'numero', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(122, 12, 3, 'Número de posiciones de bingo', 'numero', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(125, 12, 4, 'Categoría del juego principal', 'combobox', NULL, NULL, 'Juego principal', 1, NULL, 125, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{"OnChange": "aWYgKFZhbG9yQ2FtcG8gIT0gJycpIHsgQ2FtcG9GaWx0cmFyKFZhbG9yQ2FtcG8sIDEyNik7IH0="}'),
(126, 12, 5, 'Juego principal', 'combobox', NULL, NULL, NULL, 1, NULL, 126, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(127, 12, 6, 'Protocolo de monitoreo en línea de máquinas', 'comboboxotros', NULL, NULL, NULL, NULL, 'Si el protocolo no está en la lista, escríbalo.', 127, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(130, 13, 1, 'Empleos directos estimados', 'numero', NULL, 'Empleo', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{"OnChange": "aWYgKCFJc0Zvcm1Mb2FkICYmIE51bWJlcihWYWxvckNhbXBvKSA+IDUwMDApIHsgQWxlcnQoJ1ZlcmlmaXF1ZSBlbCBuw7ptZXJvIGRlIGVtcGxlb3MgZGlyZWN0b3M6IHN1cGVyYSBsb3MgNS4wMDAgdHJhYmFqYWRvcmVzLicpOyB9"}'),
(131, 13, 2, 'Empleos para residentes de la región', 'numero', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(132, 13, 3, 'Remuneración bruta promedio mensual ($)', 'moneda', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(133, 13, 4, 'Empleo local sobre el empleo directo', 'tickscript', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{"TickScript": "dmFyIGRpcmVjdG9zID0gTnVtYmVyKFN0cmluZyhPYnRlbmVyVmFsb3JDYW1wbygxMzApKS5yZXBsYWNlKCcsJywgJy4nKSkgfHwgMDsKdmFyIGxvY2FsZXMgPSBOdW1iZXIoU3RyaW5nKE9idGVuZXJWYWxvckNhbXBvKDEzMSkpLnJlcGxhY2UoJywnLCAnLicpKSB8fCAwOwpSZXR1cm5WYWx1ZSA9IGRpcmVjdG9zID4gMCA/IChsb2NhbGVzICogMTAwIC8gZGlyZWN0b3MpLnRvRml4ZWQoMSkucmVwbGFjZSgnLicsICcsJykgKyAnICUnIDogJyc7"}'),
(134, 13, 5, 'Plan de capacitación del personal', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 80, NULL, NULL),
(140, 14, 1, 'Declaro que la información proporcionada es fidedigna', 'checkbox', NULL, 'Declaración jurada', NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(141, 14, 2, 'Nombre de quien suscribe', 'textbox', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(142, 14, 3, 'Fecha de la declaración', 'fecha', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
(143, 14, 4, '¿Suscribe un apoderado de la sociedad?', 'binario', 'NO', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{"OnChange": "QmxvcXVlYXJDYW1wb3MoVmFsb3JDYW1wbyAhPSAnU0knLCAxNDQpOwppZiAoIUlzRm9ybUxvYWQgJiYgVmFsb3JDYW1wbyAhPSAnU0knKSB7IENhbXBvU2V0KCcnLCAxNDQpOyB9"}'),
(144, 14, 5, 'Escritura de poder del apoderado (notaría y fecha)', 'textbox', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
-- List columns (visible must be 1 for ObtenerEncabezados). The 'lista_rec' column of list 96 has its own
-- columns: rows with id_encabezado = that column's id (visible 0, so they are not columns of 96 itself).
INSERT INTO lista_encabezados (id, id_campo, id_encabezado, num_campo, nombre_encabezado, tipo, id_campo_relacionado, num_campo_relacionado, requerido, alto, visible) VALUES
(1, 20, NULL, 0, 'Razón social', 'textbox', NULL, NULL, 1, NULL, 1),
(2, 20, NULL, 1, 'RUT o identificación tributaria', 'textbox', NULL, NULL, NULL, NULL, 1),
(3, 20, NULL, 2, 'País', 'pais', NULL, NULL, NULL, NULL, 1),
(4, 20, NULL, 3, 'Tipo de relación', 'combobox', 903, NULL, NULL, NULL, 1),
(5, 20, NULL, 4, 'Participación (%)', 'decimal', NULL, NULL, NULL, NULL, 1),
(6, 21, NULL, 0, 'Razón social', 'textbox', NULL, NULL, 1, NULL, 1),
(7, 21, NULL, 1, 'Fecha de la escritura', 'fecha', NULL, NULL, NULL, NULL, 1),
(8, 21, NULL, 2, 'Notaría', 'textbox', NULL, NULL, NULL, NULL, 1),
(9, 21, NULL, 3, 'Materia de la modificación', 'textbox', NULL, NULL, NULL, 60, 1),
(10, 96, NULL, 0, 'Razón social', 'textbox', NULL, NULL, 1, NULL, 1),
(11, 96, NULL, 1, 'País', 'pais', NULL, NULL, NULL, NULL, 1),
(12, 96, NULL, 2, 'Años de experiencia', 'numero', NULL, NULL, NULL, NULL, 1),
(13, 96, NULL, 3, 'Casinos operados', 'lista_rec', NULL, NULL, NULL, NULL, 1),
(14, 96, 13, 0, 'Nombre del casino', 'textbox', NULL, NULL, NULL, NULL, 0),
(15, 96, 13, 1, 'Ciudad', 'textbox', NULL, NULL, NULL, NULL, 0),
(16, 96, 13, 2, 'Máquinas de azar', 'numero', NULL, NULL, NULL, NULL, 0),
(17, 96, 13, 3, 'Mesas de juego', 'numero', NULL, NULL, NULL, NULL, 0),
(18, 188, NULL, 0, 'Nombre de la obra', 'textbox', NULL, NULL, 1, NULL, 1),
(19, 188, NULL, 1, 'Código de la obra', 'textbox', NULL, NULL, 1, NULL, 1),
(20, 188, NULL, 2, 'Superficie construida (m²)', 'decimal', NULL, NULL, NULL, NULL, 1),
(21, 188, NULL, 3, 'Inversión estimada (UF)', 'moneda', NULL, NULL, NULL, NULL, 1),
(22, 188, NULL, 4, 'Estado de la obra', 'combobox', 902, NULL, NULL, NULL, 1),
(23, 189, NULL, 0, 'Nombre de la obra', 'textbox', NULL, NULL, 1, NULL, 1),
(24, 189, NULL, 1, 'Código de la obra', 'textbox', NULL, NULL, NULL, NULL, 1),
(25, 189, NULL, 2, 'Tipo de obra', 'ComboBoxObrasComplementarias', 904, NULL, NULL, NULL, 1),
(26, 189, NULL, 3, 'Superficie construida (m²)', 'decimal', NULL, NULL, NULL, NULL, 1),
(27, 189, NULL, 4, 'Inversión estimada (UF)', 'moneda', NULL, NULL, NULL, NULL, 1),
(28, 192, NULL, 0, 'Nombre de la obra', 'textbox', NULL, NULL, 1, NULL, 1),
(29, 192, NULL, 1, 'Descripción', 'textbox', NULL, NULL, NULL, 60, 1),
(30, 192, NULL, 2, 'Inversión estimada (UF)', 'moneda', NULL, NULL, NULL, NULL, 1),
(31, 192, NULL, 3, 'Obra del casino asociada', 'comborelacionado', 188, 0, NULL, NULL, 1),
(32, 286, NULL, 0, 'Origen de los recursos', 'textbox', NULL, NULL, 1, NULL, 1),
(33, 286, NULL, 1, 'Monto (UF)', 'moneda', NULL, NULL, 1, NULL, 1),
(34, 286, NULL, 2, 'Fecha de disponibilidad', 'fecha', NULL, NULL, NULL, NULL, 1),
(35, 287, NULL, 0, 'Entidad financista', 'textbox', NULL, NULL, 1, NULL, 1),
(36, 287, NULL, 1, 'Tipo de financiamiento', 'combobox', 901, NULL, NULL, NULL, 1),
(37, 287, NULL, 2, 'Monto (UF)', 'moneda', NULL, NULL, 1, NULL, 1);
-- Combobox values by num_key (= the field's or column's id_campo_relacionado); filtro is what CampoFiltrar matches.
INSERT INTO dominio (id, num_key, value, filtro) VALUES
(1, 80, 'Contrato', NULL),
(2, 80, 'Promesa', NULL),
(3, 125, 'Ruleta', NULL),
(4, 125, 'Cartas', NULL),
(5, 125, 'Dados', NULL),
(6, 126, 'Ruleta americana', 'Ruleta'),
(7, 126, 'Ruleta francesa', 'Ruleta'),
(8, 126, 'Black Jack', 'Cartas'),
(9, 126, 'Póquer Texas Hold''em', 'Cartas'),
(10, 126, 'Punto y Banca', 'Cartas'),
(11, 126, 'Craps', 'Dados'),
(12, 126, 'Sic Bo', 'Dados'),
(13, 127, 'SAS (Slot Accounting System)', NULL),
(14, 127, 'G2S (Game to System)', NULL),
(15, 127, 'QCOM', NULL),
(16, 326, 'Régimen General', NULL),
(17, 326, 'Régimen Pro Pyme General', NULL),
(18, 326, 'Régimen Pro Pyme Transparente', NULL),
(19, 901, 'Crédito bancario', NULL),
(20, 901, 'Leasing financiero', NULL),
(21, 901, 'Emisión de bonos', NULL),
(22, 901, 'Préstamo de sociedad relacionada', NULL),
(23, 902, 'Proyectada', NULL),
(24, 902, 'En construcción', NULL),
(25, 902, 'Terminada', NULL),
(26, 903, 'Matriz', NULL),
(27, 903, 'Filial', NULL),
(28, 903, 'Coligada', NULL),
(29, 903, 'Relacionada por controlador común', NULL),
(30, 904, 'Hotel', NULL),
(31, 904, 'Restaurante', NULL),
(32, 904, 'Centro de convenciones', NULL),
(33, 904, 'Sala de espectáculos', NULL),
(34, 904, 'Estacionamientos', NULL),
(35, 904, 'Spa', NULL);
-- Attachments catalogue. tipo: 1 sociedad (4: per record of list 20; 113: per own/third-party resource, lists 286/287),
-- 2 gerente general (persons tipo 1), 3 directores (persons tipo 2; 39 and 42 per record of list 21), 4 apoderados
-- (persons tipo 3), 7 obras (per record of list 189). ayuda_num 'Pn' marks the postulante column, 'n' the renovante one.
INSERT INTO catalogo_archivos (id, nombre_archivo, descripcion, tipo, requerido, postulante, renovante, ayuda, ayuda_num, no_adjuntara_archivo) VALUES
(1, 'Escritura de constitución y sus modificaciones', 'Copia de la escritura pública de constitución de la sociedad postulante.', 1, 1, 1, 1, NULL, NULL, 0),
(2, 'Certificado de vigencia de la sociedad postulante', 'Emitido por el Conservador de Bienes Raíces.', 1, 1, 1, 1, ') Con una antigüedad no superior a 30 días.', 'P1', 0),
(3, 'Estados financieros auditados', 'Estados financieros de los dos últimos ejercicios con opinión de auditores externos.', 1, 1, 1, 1, NULL, NULL, 0),
(4, 'Certificado de vigencia de sociedades relacionadas', 'Uno por cada sociedad informada en la sección 2.2.2.', 1, 0, 1, 0, NULL, NULL, 0),
(5, 'Contrato o promesa de compraventa del inmueble', 'Instrumento informado en la sección 3.4.', 1, 1, 1, 1, NULL, NULL, 0),
(113, 'Acreditación de recursos propios y de terceros', 'Certificados bancarios o cartas de compromiso de financiamiento.', 1, 1, 1, 1, ') En la renovación, solo los recursos de las obras pendientes.', '2', 0),
(10, 'Cédula de identidad o pasaporte del gerente general', NULL, 2, 1, 1, 1, NULL, NULL, 0),
(11, 'Certificado de antecedentes del gerente general', 'Certificado para fines especiales.', 2, 1, 1, 1, ') Los extranjeros presentan el certificado equivalente de su país, apostillado.', 'P3', 0),
(12, 'Declaración jurada de patrimonio e intereses', NULL, 2, 0, 1, 0, NULL, NULL, 0),
(38, 'Certificado de antecedentes de los directores', NULL, 3, 1, 1, 1, NULL, NULL, 0),
(39, 'Escritura de la modificación social', 'Una por cada modificación informada en la sección 2.2.1.', 3, 0, 1, 1, NULL, NULL, 0),
(42, 'Inscripción y publicación del extracto de la modificación', NULL, 3, 0, 1, 1, NULL, NULL, 0),
(50, 'Escritura de poder vigente del apoderado', NULL, 4, 1, 1, 1, NULL, NULL, 0),
(51, 'Certificado de antecedentes del apoderado', NULL, 4, 0, 1, 0, NULL, NULL, 0),
(70, 'Planos de arquitectura de la obra complementaria', NULL, 7, 1, 1, 0, NULL, NULL, 0),
(71, 'Especificaciones técnicas y presupuesto de la obra', NULL, 7, 1, 1, 0, NULL, NULL, 0),
(72, 'Permiso de edificación o anteproyecto aprobado', NULL, 7, 0, 1, 1, ') En la renovación, el certificado de recepción final de las obras.', '4', 0);
-- Fields whose help lists these catalogue entries as "Medios de Verificación" (id_campo is text).
INSERT INTO campo_documento (id, id_campo, id_documento) VALUES
(1, '2', 1),
(2, '2', 2),
(3, '20', 4),
(4, '21', 39),
(5, '21', 42),
(6, '80', 5),
(7, '286', 113),
(8, '287', 113),
(9, '189', 70),
(10, '189', 71),
(11, '30', 11);
-- Validations run when a form is saved (requerido = 1). tipo 'valor': field vs valor; 'script': operador holds a
-- script setting ReturnValue (true = observation); other tipos compare campo with campos by operador.
INSERT INTO validaciones (id, tipo, campo, operador, campos, valor, mensaje, requerido, num_formulario) VALUES
(1, 'valor', '12', '<=', NULL, '0', 'El número total de acciones debe ser mayor que cero.', 1, 2),
(2, 'campos', '11', '>', '10', NULL, 'El capital pagado no puede ser mayor que el capital suscrito.', 1, 2),
(3, 'campos', '188', 'codigo_vs_codigo', '188', NULL, 'Hay obras del casino de juego con el mismo código.', 1, 7),
(4, 'valor', '286', '=', NULL, '0', 'Debe informar al menos un recurso propio para financiar el proyecto.', 1, 9),
(5, 'campos', '80', 'contrato', '81', NULL, 'Falta el detalle del instrumento sobre el inmueble.|Indique la notaría, fecha y repertorio del contrato de compraventa.|Indique la notaría, fecha y plazo de la promesa de compraventa.', 1, 10),
(6, 'valor', '110', 'fecha_vs_fecha', NULL, '2024-12-31', 'La concesión municipal vigente no puede terminar después del 31 de diciembre de 2024.', 1, 11),
(7, 'script', NULL, 'ReturnValue = Number(Form.ObtenerValorCampo(131)) > Number(Form.ObtenerValorCampo(130));', NULL, NULL, 'Los empleos para residentes de la región no pueden superar los empleos directos.', 1, 13);
INSERT INTO paises (id, iso, nombre) VALUES
(1, 'CL', 'Chile'),
(2, 'AR', 'Argentina'),
(3, 'PE', 'Perú'),
(4, 'UY', 'Uruguay'),
(5, 'ES', 'España'),
(6, 'US', 'Estados Unidos'),
(7, 'CA', 'Canadá'),
(8, 'MX', 'México');
INSERT INTO region_cl (id_re, str_descripcion, str_romano, num_provincias, num_comunas) VALUES
(5, 'Valparaíso', 'V', 1, 2),
(8, 'Biobío', 'VIII', 1, 2),
(13, 'Metropolitana de Santiago', 'RM', 1, 2),
(15, 'Arica y Parinacota', 'XV', 1, 2);
INSERT INTO provincia_cl (id_pr, id_re, str_descripcion, num_comunas) VALUES
(51, 5, 'Valparaíso', 2),
(81, 8, 'Concepción', 2),
(131, 13, 'Santiago', 2),
(151, 15, 'Arica', 2);
INSERT INTO comuna_cl (id_co, id_pr, str_descripcion) VALUES
(5101, 51, 'Valparaíso'),
(5109, 51, 'Viña del Mar'),
(8101, 81, 'Concepción'),
(8110, 81, 'Talcahuano'),
(13101, 131, 'Santiago'),
(13114, 131, 'Las Condes'),
(15101, 151, 'Arica'),
(15102, 151, 'Camarones');
-- Share of unidentified shareholders shown by the organisation chart.
INSERT INTO porcentaje (id, porcentaje_faltante) VALUES
(1, 0);
