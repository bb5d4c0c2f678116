create table st_filelist(id integer primary key autoincrement,filename text,filepath text,filetime datetime,lock integer default 0);
