-- Applied once, when the database is created. @default and the other @names are bound by
-- QueryRunner to the program's own strings.

-- The loaded source: one row a source (kind group), folder (kind section, list titles) and file
-- (kind item, list tracks), and the source's files that SaveSource stores (list files, no kind).
-- ref is the row's key in its list; state is the tick written back, empty until one is made.
CREATE TABLE entries (kind TEXT, list TEXT, name TEXT, section INTEGER, size TEXT, ref TEXT, state TEXT);

CREATE TABLE profiles (key TEXT, title TEXT, options TEXT);

CREATE TABLE options (section TEXT, name TEXT, value TEXT, PRIMARY KEY (section, name));

CREATE TABLE queue (item TEXT);

CREATE TABLE records (handle TEXT, fields TEXT);

INSERT INTO profiles (key, title, options) VALUES (@default, 'MPEG-4, 700 MB', '-c:v mpeg4 -b:v 1200k -c:a mp2 -b:a 192k');
INSERT INTO profiles (key, title, options) VALUES ('mpeg4-1400', 'MPEG-4, 1400 MB', '-c:v mpeg4 -b:v 2400k -c:a mp2 -b:a 192k');
INSERT INTO profiles (key, title, options) VALUES ('h264-700', 'H.264, 700 MB', '-c:v libx264 -b:v 1200k -c:a mp2 -b:a 192k');
INSERT INTO profiles (key, title, options) VALUES ('h264-4700', 'H.264, 4700 MB', '-c:v libx264 -b:v 8000k -c:a mp2 -b:a 192k');
