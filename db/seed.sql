-- The plainest data a start needs (loaded after schema.sql by db/start.sh).

INSERT INTO sys_counters (next_menu_id, next_wbs_customise_tabs_id) VALUES (1, 1);
INSERT INTO wbs_counters (next_export_template_id) VALUES (1);

INSERT INTO sys_config (list_of_recent_wbs, recentlist_size, decimal_for_percentag_values) VALUES (5, 5, 2);

-- The user the program signs in as (App.config LoginName)
INSERT INTO user_mstr (login_name, user_name, userdisabled, auto_refresh_ws, wbs_loading_time, deny_ext_mail, assigned_doc_checkout_mode)
VALUES ('admin', 'Administrator', 0, 0, 0, 0, 0);

-- One project with its WBS
INSERT INTO order_master (order_id, order_no, order_description, start_date, end_date, project_manager, decimal_precision)
VALUES (1, 'P-1001', 'Pump station upgrade', '2025-01-06', '2025-12-19', 'Administrator', 2);

INSERT INTO wbs_header (wbs_id, order_id, wbs_name, wbs_revno, auto_sch_option, no_of_days)
VALUES (1, 1, 'Pump station upgrade', 0, 0, 0);

-- A few tasks: two summaries with their work
INSERT INTO wbs_details (task_id, wbs_id, task_revno, parent_id, slno, task_level, task_name, task_code, status, is_summary,
                         priority, percent_completed, contribution_to_project, plan_start_date, plan_finish_date,
                         forecast_start_date, forecast_finish_date, last_edited_by, last_edited_on)
VALUES
    (1, 1, 0, 0, 1, 1, 'Engineering',            'ENG',     1, 1, 2,  25, 40, '2025-01-06', '2025-04-30', '2025-01-06', '2025-04-30', 'admin', '2025-01-06'),
    (2, 1, 0, 1, 2, 2, 'Hydraulic calculations', 'ENG-010', 2, 0, 2,  60, 20, '2025-01-06', '2025-02-28', '2025-01-06', '2025-02-28', 'admin', '2025-01-06'),
    (3, 1, 0, 1, 3, 2, 'Pump selection',         'ENG-020', 1, 0, 2,   0, 20, '2025-03-03', '2025-04-30', '2025-03-03', '2025-04-30', 'admin', '2025-01-06'),
    (4, 1, 0, 0, 4, 1, 'Construction',           'CON',     1, 1, 2,   0, 60, '2025-05-05', '2025-12-19', '2025-05-05', '2025-12-19', 'admin', '2025-01-06'),
    (5, 1, 0, 4, 5, 2, 'Install pumps',          'CON-010', 1, 0, 1,   0, 60, '2025-05-05', '2025-12-19', '2025-05-05', '2025-12-19', 'admin', '2025-01-06');
