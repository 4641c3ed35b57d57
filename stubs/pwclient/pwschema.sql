-- Stands in for a ProjectWise datasource: the layout of one datasource file (<name>.db in $PW_DATASOURCES)
-- of the client stand-in (libdmscli.so). Create one with: sqlite3 "$PW_DATASOURCES/<name>.db" < pwschema.sql
-- Column order is the client's property numbering: the first column is property 1.
-- An environment's attribute table is a table of this file named in "tables"; its INTEGER PRIMARY KEY is the
-- attribute record number, and a column's id is its position in the table (1 = first).
CREATE TABLE users(id INTEGER PRIMARY KEY, name TEXT UNIQUE NOT NULL, description TEXT, email TEXT, password TEXT, admin INT DEFAULT 0, sso TEXT,
  gui INT DEFAULT 0); -- gui: the user's active interface
CREATE TABLE storages(id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE states(id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE workflows(id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE tables(id INTEGER PRIMARY KEY, name TEXT UNIQUE);
CREATE TABLE environments(id INTEGER PRIMARY KEY, name TEXT, description TEXT, table_id INT, attr_no INT DEFAULT 0, flags INT DEFAULT 0);
CREATE TABLE guis(id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE guidefs(gui_id INT, table_id INT, column_id INT, label TEXT, prompt TEXT, env_id INT, page_no INT DEFAULT 0);
CREATE TABLE attrdefs(env_id INT, table_id INT, column_id INT, field_flags INT DEFAULT 0, field_access INT DEFAULT 1, field_length INT DEFAULT 0,
  field_format TEXT, default_type INT DEFAULT 0, default_value TEXT, valuelist_type INT DEFAULT 0, valuelist_source TEXT);
CREATE TABLE codedefs(env_id INT, table_id INT, column_id INT, type INT DEFAULT 0, serial_type INT DEFAULT 0, flags INT DEFAULT 0, order_no INT DEFAULT 0,
  connect_string TEXT);
CREATE TABLE valuelists(env_id INT, table_id INT, column_id INT, id INTEGER PRIMARY KEY, name TEXT, value TEXT);
CREATE TABLE extensions(ext TEXT PRIMARY KEY, application INT);
CREATE TABLE projects(id INTEGER PRIMARY KEY, name TEXT NOT NULL, description TEXT, code TEXT, type INT DEFAULT 0, env_id INT DEFAULT 0,
  storage_id INT DEFAULT 0, manager_id INT DEFAULT 0, creator_id INT DEFAULT 0, updater_id INT DEFAULT 0, create_time TEXT DEFAULT CURRENT_TIMESTAMP,
  update_time TEXT DEFAULT CURRENT_TIMESTAMP, workflow_id INT DEFAULT 0, state_id INT DEFAULT 0, class_id INT DEFAULT 0, instance_id INT DEFAULT 0,
  parent_id INT DEFAULT 0, access INT DEFAULT -1, UNIQUE(parent_id, name));
CREATE TABLE documents(id INTEGER PRIMARY KEY, project_id INT NOT NULL, name TEXT, description TEXT, file_name TEXT, version TEXT DEFAULT '',
  version_no INT DEFAULT 0, original_no INT DEFAULT 0, item_type INT DEFAULT 0, set_id INT DEFAULT 0, set_type INT DEFAULT 0, set_master INT DEFAULT 0,
  status INT DEFAULT 0, file_updater INT DEFAULT 0, update_time TEXT DEFAULT CURRENT_TIMESTAMP, application INT DEFAULT 0,
  guid BLOB DEFAULT (randomblob(16)), checked_out_by INT DEFAULT 0, local_path TEXT, file BLOB);
CREATE TABLE links(table_id INT, link_type INT, attr_no INT, project_id INT, document_id INT);
CREATE TABLE refs(document_id INT, ref_document_id INT);
CREATE TABLE setmembers(set_id INT, project_id INT, document_id INT);
