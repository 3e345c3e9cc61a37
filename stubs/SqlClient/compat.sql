-- Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
-- PostgreSQL. These definitions give PostgreSQL the few SQL Server features that the
-- program's SQL uses without a rewrite in the stand-in. Load this file into the database
-- before the program's schema (as the database owner; the superuser-only part is skipped,
-- with a notice, for anyone else). Running it twice is harmless.

-- GETDATE(): the time of the statement, without time zone, to milliseconds.
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT statement_timestamp()::timestamp(3) $$;

-- LEN(x): characters, not counting trailing spaces.
CREATE OR REPLACE FUNCTION len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT length(rtrim($1, ' ')) $$;

-- DATEDIFF(unit, a, b): the stand-in rewrites DATEDIFF(d, a, b) into
-- datediff('d', CAST(a AS timestamp), CAST(b AS timestamp)). Like SQL Server it counts the
-- unit boundaries crossed from a to b.
CREATE OR REPLACE FUNCTION datediff(unit text, a timestamp, b timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$
    SELECT CASE lower(unit)
        WHEN 'day' THEN b::date - a::date
        WHEN 'dd' THEN b::date - a::date
        WHEN 'd' THEN b::date - a::date
        WHEN 'month' THEN ((extract(year FROM b) - extract(year FROM a)) * 12
                           + extract(month FROM b) - extract(month FROM a))::integer
        WHEN 'mm' THEN ((extract(year FROM b) - extract(year FROM a)) * 12
                        + extract(month FROM b) - extract(month FROM a))::integer
        WHEN 'm' THEN ((extract(year FROM b) - extract(year FROM a)) * 12
                       + extract(month FROM b) - extract(month FROM a))::integer
        WHEN 'year' THEN (extract(year FROM b) - extract(year FROM a))::integer
        WHEN 'yy' THEN (extract(year FROM b) - extract(year FROM a))::integer
        WHEN 'yyyy' THEN (extract(year FROM b) - extract(year FROM a))::integer
        WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::integer
        WHEN 'hh' THEN (extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::integer
        WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)::integer
        WHEN 'mi' THEN (extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)::integer
        WHEN 'n' THEN (extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)::integer
        WHEN 'second' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))::integer
        WHEN 'ss' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))::integer
        WHEN 's' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))::integer
    END $$;

-- 'text' + 'text' joins strings, as in SQL Server ('Bill_Cancel ' + @BillNo,
-- @Remark + @Version). Numbers still add: a number beside an untyped value or literal picks
-- the numeric operator first. NULL + text is NULL, as in SQL Server.
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator
                   WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    END IF;
END $$;

-- bit columns declared boolean: SQL Server's 1/0 for bit.
--   WHERE flag = 1, WHERE flag <> 0        (boolean compared with integer)
CREATE OR REPLACE FUNCTION sqlserver_bool_eq_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT $1 = ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION sqlserver_int_eq_bool(integer, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT ($1 <> 0) = $2 $$;
CREATE OR REPLACE FUNCTION sqlserver_bool_ne_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT $1 <> ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION sqlserver_int_ne_bool(integer, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT ($1 <> 0) <> $2 $$;
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = sqlserver_bool_eq_int);
        CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = sqlserver_int_eq_bool);
        CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = sqlserver_bool_ne_int);
        CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = sqlserver_int_ne_bool);
    END IF;
END $$;

--   SET flag = 0, VALUES (…, 1, …)         (integer stored into boolean)
-- PostgreSQL has the integer → boolean cast but only for explicit use; making it an
-- assignment cast lets INSERT and UPDATE store 1/0 into boolean columns. Changing a built-in
-- cast needs a superuser; it stays within this database.
DO $$
BEGIN
    IF (SELECT rolsuper FROM pg_roles WHERE rolname = current_user) THEN
        UPDATE pg_cast SET castcontext = 'a'
        WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype AND castcontext = 'e';
    ELSE
        RAISE NOTICE 'compat.sql: not a superuser, so integer is not assignable to boolean columns';
    END IF;
END $$;
