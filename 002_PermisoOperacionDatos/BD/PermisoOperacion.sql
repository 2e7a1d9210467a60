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
