-- The module's database on PostgreSQL 15, in place of SQL Server (loaded fresh by db/start.sh).
-- Names are unquoted (folded to lower case; Shared.Tools upper-cases the column names it returns).
-- Ids and flags are integer, dates timestamp, decimals numeric, login names citext (SQL Server compared them
-- without regard to case).

CREATE EXTENSION IF NOT EXISTS citext;

------------------------------------------------------------------------------------------------------------------------
-- Compatibility: what a function or operator can carry of T-SQL (the rest Shared.Tools rewrites)
------------------------------------------------------------------------------------------------------------------------

-- ISNULL(a, b)
CREATE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

-- ISNULL(datetime, 0): T-SQL turns the date into days since 1900-01-01
CREATE FUNCTION isnull(timestamp, integer) RETURNS float8
    LANGUAGE sql IMMUTABLE AS $$SELECT coalesce(extract(epoch FROM $1 - timestamp '1900-01-01') / 86400, $2)$$;

-- string + string
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- CONVERT(varchar, x[, style]) (Tools rewrites it to convert_text(x, style)): dates in T-SQL's styles
CREATE FUNCTION convert_text(anyelement, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';

CREATE FUNCTION convert_text(timestamp, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
SELECT CASE
    WHEN $2 IN (20, 120) THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS')
    WHEN $2 IN (21, 121) THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
    WHEN $2 = 23 THEN to_char($1, 'YYYY-MM-DD')
    WHEN $2 = 101 THEN to_char($1, 'MM/DD/YYYY')
    WHEN $2 = 103 THEN to_char($1, 'DD/MM/YYYY')
    WHEN $2 = 106 THEN to_char($1, 'DD Mon YYYY')
    WHEN $2 = 112 THEN to_char($1, 'YYYYMMDD')
    ELSE to_char($1, 'Mon ') || lpad(to_char($1, 'FMDD'), 2) || to_char($1, ' YYYY ') || lpad(to_char($1, 'FMHH12:MI'), 5) || to_char($1, 'AM')
END $$;

CREATE FUNCTION convert_text(text, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1';

CREATE FUNCTION convert_text(date, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT convert_text($1::timestamp, $2)';

------------------------------------------------------------------------------------------------------------------------
-- Counters (Tools.GetNextID: one row each, a column per counter holding the next id)
------------------------------------------------------------------------------------------------------------------------

CREATE TABLE sys_counters (
    next_menu_id integer NOT NULL DEFAULT 1,
    next_wbs_customise_tabs_id integer NOT NULL DEFAULT 1
);

CREATE TABLE wbs_counters (
    next_export_template_id integer NOT NULL DEFAULT 1
);

------------------------------------------------------------------------------------------------------------------------
-- Configuration, users and history
------------------------------------------------------------------------------------------------------------------------

CREATE TABLE sys_config (
    list_of_recent_wbs integer,
    recentlist_size integer,
    decimal_for_percentag_values integer,
    integrate_part integer NOT NULL DEFAULT 0,
    integrate_bom integer NOT NULL DEFAULT 0,
    integrate_dashboard integer NOT NULL DEFAULT 0,
    task_security integer NOT NULL DEFAULT 0,
    server_id integer NOT NULL DEFAULT 1
);

CREATE TABLE user_mstr (
    login_name citext PRIMARY KEY,
    user_name varchar(200),
    userdisabled integer NOT NULL DEFAULT 0,
    calendar_id integer,
    auto_refresh_ws integer,
    wbs_loading_time integer,
    wbs_view_file_id integer,
    origin_code varchar(50),
    deny_ext_mail integer,
    assigned_doc_checkout_mode integer,
    use_comma_numeric_values integer NOT NULL DEFAULT 0,
    wf_zoom_level integer
);

-- History of objects (Tools.WriteLog)
CREATE TABLE object_log (
    log_id serial PRIMARY KEY,
    operation varchar(100),
    object_type varchar(100),
    object_id integer,
    object_rev_no integer,
    geno_key integer,
    log_message varchar(4000),
    event_reporting integer,
    login_name citext,
    logged_on timestamp
);

CREATE TABLE ws_user_default_views (
    login_name citext NOT NULL,
    file_id integer,
    is_wf_pane integer,
    type integer
);

CREATE TABLE genealogy (
    geno_key integer PRIMARY KEY,
    genealogy_string varchar(500),
    object integer,
    level_number integer,
    level_code varchar(100),
    parent_geno_key integer,
    level_description varchar(500)
);

CREATE TABLE custom_char_mstr (
    char_id integer PRIMARY KEY,
    char_name varchar(200),
    field_name varchar(100),
    table_id integer,
    lov_type integer,
    data_type integer,
    field_size integer,
    is_mandatory integer,
    decimal_size integer,
    default_value varchar(500)
);

------------------------------------------------------------------------------------------------------------------------
-- Project and WBS
------------------------------------------------------------------------------------------------------------------------

CREATE TABLE order_master (
    order_id integer PRIMARY KEY,
    order_no varchar(50) NOT NULL,
    order_description varchar(500),
    start_date timestamp,
    end_date timestamp,
    doc_rev_series_id integer,
    project_enquiry integer,
    act_dur_based_on integer,
    aging_days integer,
    customer varchar(200),
    mail_geno_key integer,
    pm_designation varchar(200),
    project_manager varchar(200),
    decimal_precision integer
);

CREATE TABLE order_wfplan_template (
    project_id integer NOT NULL,
    sl_no integer,
    stage_name varchar(200),
    description varchar(500)
);

CREATE TABLE wbs_header (
    wbs_id integer PRIMARY KEY,
    order_id integer NOT NULL,
    wbs_name varchar(500),
    wbs_revno integer NOT NULL DEFAULT 0,
    auto_sch_option integer,
    no_of_days integer,
    approved_by varchar(100),
    approved_on timestamp,
    revised_on timestamp
);

CREATE TABLE wbs_customise_tabs (
    id integer PRIMARY KEY,
    sl_no integer,
    sel_tab_name varchar(200),
    login_name citext,
    wbs_id integer,
    task_details integer
);

CREATE TABLE wbs_details (
    task_id integer PRIMARY KEY,
    wbs_id integer NOT NULL,
    task_revno integer NOT NULL DEFAULT 0,
    parent_id integer,
    slno integer,
    task_level integer,
    task_name varchar(500),
    task_code varchar(100),
    wbs_code varchar(100),
    status integer,
    plan_status integer,
    int_status_code varchar(20),
    app_status_code varchar(20),
    apr_req_code varchar(20),
    geno_key integer,
    doc_geno_key integer,
    part_geno_key integer,
    orgin_name_code varchar(50),
    doc_orgin_code integer,
    system_id integer,
    areacode_id integer,
    wf_team_id integer,
    checklist_id integer,
    task_char_group_id integer,
    key_task_id integer,
    doc_no varchar(200),
    sheet_no varchar(50),
    client_doc_no varchar(200),
    vendor_doc_no varchar(200),
    client_ref varchar(200),
    doc_type_code varchar(50),
    uom varchar(20),
    is_summary integer NOT NULL DEFAULT 0,
    is_documenttask integer NOT NULL DEFAULT 0,
    is_milestone integer NOT NULL DEFAULT 0,
    is_cust_sch integer NOT NULL DEFAULT 0,
    is_delayed integer NOT NULL DEFAULT 0,
    is_exportable integer,
    priority integer,
    progress_value_type integer,
    status_update_method integer,
    rev_req integer,
    rev_req_internal integer,
    contribution_towards integer,
    beta_distribution_type integer,
    percent_completed numeric(9,2),
    work_percent numeric(9,2),
    contribution_to_project numeric(18,4),
    cust_weightage numeric(18,4),
    weightage numeric(18,4),
    budgeted_cost numeric(18,2),
    budgeted_quantity numeric(18,4),
    earned_quantity numeric(18,4),
    as_built_quantity numeric(18,4),
    conversion_factor numeric(18,4),
    baseline_duration numeric(18,2),
    alpha_value numeric(18,4),
    beta_value numeric(18,4),
    beta_interval numeric(18,4),
    early_percent numeric(9,2),
    late_percent numeric(9,2),
    pred_task_ids varchar(1000),
    remarks varchar(4000),
    plan_start_date timestamp,
    plan_finish_date timestamp,
    forecast_start_date timestamp,
    forecast_finish_date timestamp,
    forcast_date timestamp,
    act_start_date timestamp,
    act_finish_date timestamp,
    act_start_date_manual timestamp,
    act_finish_date_manual timestamp,
    baseline_start_date timestamp,
    baseline_finish_date timestamp,
    early_start_date timestamp,
    early_finish_date timestamp,
    late_start_date timestamp,
    late_finish_date timestamp,
    intr_start_date timestamp,
    intr_finish_date timestamp,
    constraint_start timestamp,
    constraint_finish timestamp,
    constraint_created_by varchar(100),
    meeting_date timestamp,
    recive_back_on timestamp,
    doc_created_on timestamp,
    approved_by varchar(100),
    approved_on timestamp,
    released_by varchar(100),
    released_on timestamp,
    closed_by varchar(100),
    closed_on timestamp,
    last_edited_by varchar(100),
    last_edited_on timestamp
);
